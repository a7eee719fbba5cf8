using UnityEngine;

/// <summary>
/// Скрипт для создания "всплывающих сообщений" в игре
/// </summary>
public class PopupMessages : MonoBehaviour
{
    public float timerValue;        // таймер

    private float showTimer;        // таймер отображения объекта
    private GameObject showObject;  // объект

    private void Start()
    {
    }

    /// <summary>
    /// Выключаем объект после истечения таймера
    /// </summary>
    private void Update()
    {
        // showTimer stays 0 until Activate runs, so an object that is active without a call to
        // Activate turns itself off as soon as Time.time is above zero.
        if (Time.time > showTimer)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// запускается когда объект становится активным
    /// </summary>
    public void Activate()
    {
        gameObject.SetActive(true);
        // The deadline is absolute game time, so a repeated Activate call restarts the full
        // timerValue.
        showTimer = Time.time + timerValue;
    }
}
