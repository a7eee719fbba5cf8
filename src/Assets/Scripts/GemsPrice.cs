/*
 * Holds a table of price labels next to four GameObject references; Start and Update are empty, so
 * the component does nothing on its own each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsPrice : MonoBehaviour
{
    /// <summary>
    /// Public so they can be assigned in the Unity Inspector.
    /// </summary>
    public GameObject gems10;
    public GameObject gems22;
    public GameObject gems60;
    public GameObject gems130;
    /// <summary>
    /// One row of display strings, read as gemsPrice[0, i]. Each entry is a currency code followed
    /// by an amount that uses a comma for decimals and spaces for thousands, and nothing here
    /// parses them into numbers. Entries such as EUR 2,19 and USD 1,99 repeat, so an entry is told
    /// apart by its position in the row, not by its currency.
    /// </summary>
    public string[,] gemsPrice = new string[,] {

        {   "AUD 3,09",
            "EUR 2,19",
            "DZD 250,00",
            "BDT 150,00",
            "USD 1,99",
            "EUR 2,19",
            "USD 1,99",
            "BGN 4,19",
            "BOB 13,99",
            "BRL 7,99",
            "USD 1,99",
            "GBP 1,89",
            "VND 47 000",
            "GHS 10,00",
            "HKD 15,00",
            "EUR 2,19",
            "GEL 5,00",
            "DKK 17,00",
            "EUR 2,19",
            "EGP 33,99",
            "ILS 7,20",
            "INR 170,00",
            "IDR 28 000",
            "IQD 2 350",
            "EUR 2,19",
            "EUR 2,19",
            "EUR 2,19",
            "JOD 1,400",
            "KZT 790,00",
            "USD 1,99",
            "USD 1,99",
            "CAD 2,69",
            "QAR 7,50",
            "KES 200,00",
            "EUR 2,09",
            "COP 6 500",
            "CRC 1 200",
            "USD 1,99",
            "EUR 2,19",
            "EUR 2,19",
            "LBP 3 000",
            "CHF 2,00",
            "EUR 2,09",
            "MOP 15,99",
            "MYR 8,49",
            "MAD 18,99",
            "MXN 38,00",
            "MMK 3 000",
            "NGN 720,00",
            "EUR 2,19",
            "EUR 2,09",
            "NZD 3,49",
            "NOK 22,00",
            "AED 7,69",
            "USD 1,99",
            "PKR 280",
            "ZAR 28,99",
            "PYG 10 000",
            "PEN 6,49",
            "KRW 2 600",
            "PLN 9,49",
            "EUR 2,19",
            "RUB 159,00",
            "RON 9,99",
            "SAR 7,89",
            "RSD 249",
            "SGD 2,49",
            "EUR 2,19",
            "EUR 2,19",
            "USD 1,99",
            "THB 64,00",
            "TWD 65,00",
            "TZS 4 600",
            "USD 1,99",
            "TRY 13,99",
            "HUF 699",
            "UAH 52,99",
            "PHP 105,00",
            "EUR 2,19",
            "EUR 2,19",
            "HRK 17,00",
            "CZK 54,99",
            "CLP 1 400",
            "CHF 2,00",
            "SEK 24,00",
            "LKR 350,00",
            "JPY 220"
        }
    };
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
