/*
 * Sets up Unity IAP with the product IDs listed in the inspector, starts purchases by index and
 * passes the store's callbacks back to the game. Awake builds the catalogue and begins
 * asynchronous initialization. OnInitialized later stores the controller in static fields shared
 * by every instance, and BuyProductID, CheckBuyState and UpdatePrices depend on them. A buy call
 * records the index in currentProductIndex, and ProcessPurchase uses that index to decide whether
 * the finished product is consumable or non-consumable. Start picks a screen layout from the
 * camera aspect, and UpdatePrices uses it to find the gem price labels.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so one initialization serves every PurchaseManager; stays null until OnInitialized
    /// runs.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Index of the last product requested through BuyConsumable or BuyNonConsumable; both arrays
    /// share it, so ProcessPurchase checks the purchased ID against each.
    /// </summary>
    private int currentProductIndex;

    [Tooltip("Не многоразовые товары. Больше подходит для отключения рекламы и т.п.")]
    public string[] NC_PRODUCTS;
    [Tooltip("Многоразовые товары. Больше подходит для покупки игровой валюты и т.п.")]
    public string[] C_PRODUCTS;

    /// <summary>
    /// Index into menuTypes; keeps its default 0 when the aspect matches none of the ranges in
    /// Start.
    /// </summary>
    private int screenType;                             // Тип экрана

    private GameObject gems10;                          // Кнопка 10 Кристалов
    private GameObject gems22;                          // Кнопка 22 Кристала
    private GameObject gems60;                          // Кнопка 60 Кристалов
    private GameObject gems130;                         // Кнопка 130 кристалов

    public GameObject[] menuTypes = new GameObject[6];  // Типы экранов (мобильных телефонов)

    //Шаблоны методов в скрипте Game
    public delegate void OnFailedPurchase(Product product, PurchaseFailureReason failureReason);
    public delegate void OnSuccessConsumable(PurchaseEventArgs args);
    public delegate void OnSuccessNonConsumable(PurchaseEventArgs args);

    public static event OnSuccessConsumable OnPurchaseConsumable;
    public static event OnSuccessNonConsumable OnPurchaseNonConsumable;
    public static event OnFailedPurchase PurchaseFailed;

    public void Start()
    {
        // Scales the aspect by 10000 and rounds it, so the ranges below compare whole numbers: a
        // 1080x1920 portrait screen gives 0.5625, which becomes 5625 and falls in the 9:16 range.
        float aspect = Mathf.Round(Camera.main.aspect * 10000); // Проверка соотношения сторон экрана - для работы в редакторе unity

        Debug.Log("aspect - " + aspect);

        // Отображение меню в зависимости от типа экрана
        if (aspect <= 5640 && aspect >= 5610)
        {
            Debug.Log("9:16");
            screenType = 0;
        }
        else if (aspect <= 5040 && aspect >= 4980)
        {
            Debug.Log("1:2");
            screenType = 1;
        }
        else if (aspect <= 4770 && aspect >= 4670)
        {
            Debug.Log("9:19");
            screenType = 2;
        }
        else if (aspect <= 4900 && aspect >= 4800)
        {
            Debug.Log("9:18.5");
            screenType = 3;
        }
        else if (aspect <= 4650 && aspect >= 4600)
        {
            Debug.Log("9:19.5");
            screenType = 4;
        }
        else if (aspect <= 6350 && aspect >= 6200)
        {
            Debug.Log("10:16");
            screenType = 5;
        }
    }

    /// <summary>
    /// Method to define Buy State
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool CheckBuyState(string id)
    {
        // Needs the static controller set by OnInitialized.
        Product product = m_StoreController.products.WithID(id);
        if (product.hasReceipt)
            return true;
        else
            return false;
    }

    private void Awake()
    {
        InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (string p in C_PRODUCTS)
            builder.AddProduct(p, ProductType.Consumable);

        foreach (string p in NC_PRODUCTS)
            builder.AddProduct(p, ProductType.NonConsumable);

        // Asynchronous: this object gets OnInitialized or OnInitializeFailed afterwards.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(int index)
    {
        // Stored before the purchase starts, because ProcessPurchase arrives later with only the
        // product and not the index.
        currentProductIndex = index;
        BuyProductID(C_PRODUCTS[index]);
    }

    public void BuyNonConsumable(int index)
    {
        currentProductIndex = index;
        BuyProductID(NC_PRODUCTS[index]);
    }

    private void BuyProductID(string productId)
    {
        // Before OnInitialized, the request is dropped without any callback or failure event.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // Unknown or unavailable products go through the same failure path as failures
                // reported by the store, which raises PurchaseFailed.
                OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
            }
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void UpdatePrices()
    {
        // Получение цен на игровую валюту из игрового магазина
        gems10 = menuTypes[screenType].GetComponent<GemsPrice>().gems10;
        // Needs Start to have chosen screenType and initialization to be finished; the selected
        // menuTypes entry must carry a GemsPrice component, and the four IDs used below are fixed
        // here, so they must also be registered in C_PRODUCTS.
        gems22 = menuTypes[screenType].GetComponent<GemsPrice>().gems22;
        gems60 = menuTypes[screenType].GetComponent<GemsPrice>().gems60;
        gems130 = menuTypes[screenType].GetComponent<GemsPrice>().gems130;

        gems10.GetComponent<Text>().text = m_StoreController.products.WithID("gems_10").metadata.localizedPriceString.ToString();
        gems22.GetComponent<Text>().text = m_StoreController.products.WithID("gems_22").metadata.localizedPriceString.ToString();
        gems60.GetComponent<Text>().text = m_StoreController.products.WithID("gems_60").metadata.localizedPriceString.ToString();
        gems130.GetComponent<Text>().text = m_StoreController.products.WithID("gems_130").metadata.localizedPriceString.ToString();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing initialization has failed. Show your banner for informing the user of failing.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Matches by ordinal ID against the entry at the stored index, consumables first: with
        // currentProductIndex 1 and C_PRODUCTS {gems_10, gems_22}, a purchase of gems_22 goes to
        // OnSuccessC. If both arrays hold the same ID at that index, the consumable branch wins.
        if ((C_PRODUCTS.Length > currentProductIndex) && String.Equals(args.purchasedProduct.definition.id, C_PRODUCTS[currentProductIndex], StringComparison.Ordinal))
        {
            OnSuccessC(args);
        }
        else if ((NC_PRODUCTS.Length > currentProductIndex) && String.Equals(args.purchasedProduct.definition.id, NC_PRODUCTS[currentProductIndex], StringComparison.Ordinal))
        {
            OnSuccessNC(args);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned in every branch, unrecognised products included, so the store
        // treats the transaction as finished.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// success Consumable wrapper
    /// </summary>
    /// <param name="args"></param>
    protected virtual void OnSuccessC(PurchaseEventArgs args)
    {
        // Consumable rewards go straight to the Game component on this object rather than through
        // an event.
        GetComponent<Game>().PurchaseManager_OnPurcahseConsumable(args);        // Проверка и запись покупки в игре
        Debug.Log(C_PRODUCTS[currentProductIndex] + " Buyed!");          
    }

    protected virtual void OnSuccessNC(PurchaseEventArgs args)
    {
        // The null check skips the call when no handlers are attached.
        if (OnPurchaseNonConsumable != null)
            OnPurchaseNonConsumable(args);
        Debug.Log(NC_PRODUCTS[currentProductIndex] + " Buyed!");
    }

    protected virtual void OnFailedP(Product product, PurchaseFailureReason failureReason)
    {
        if (PurchaseFailed != null)
            PurchaseFailed(product, failureReason);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// IStoreListener callback; it forwards to the virtual OnFailedP so that subclasses can change
    /// the handling.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        OnFailedP(product, failureReason);
    }
}
