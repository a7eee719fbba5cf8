using DG.Tweening;
using System.Collections;
using UnityEngine;


/// <summary>
/// Скрипт управления анимацией всплывающих окон
/// </summary>
public class PopupMenuControl : MonoBehaviour
{
    public GameObject popupPanel;               // Меню
    public bool _isCloseOn;                     // Для закрытия окна есть кнопка или нет
    public GameObject buttonClose;              // Кнопка закрытия окна

    /// <summary>
    /// Установка B начальное положение меню
    /// </summary>
    private void Awake()
    {
        if (_isCloseOn)
        {
            // Scaling to zero over zero seconds hides the close button at once, so Start can grow
            // it in later.
            buttonClose.transform.DOScale(Vector3.zero, 0);
        }        
    }

    /// <summary>
    /// Анимация появления окна - открытие
    /// </summary>
    /// <returns></returns>
    IEnumerator Start()
    {
        // The panel starts scaling up a quarter second after Start.
        yield return new WaitForSeconds(0.25f);
        popupPanel.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutCubic);
        if (_isCloseOn)
        {
            // The one-second delay starts after the first wait, so the button appears at 1.25 s,
            // after the panel has finished growing at 0.5 s.
            buttonClose.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutCubic).SetDelay(1f);
        }
    }   
}
