using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

/// <summary>Таймер: по истечении перезапускает сцену, если нужный квест не достигнут</summary>
public class TimerBlowUp : MonoBehaviour
{
    [SerializeField] private TMP_Text TimerText;
    [SerializeField] private int Timer;
    // Номер квеста, на котором таймер останавливается
    [FormerlySerializedAs("a")] [SerializeField] private int stopQuest = 3;

    public void StartTimer()
    {
        StartCoroutine(TimerWork());
    }

    /// <summary>
    /// Runs once per second by restarting itself. Timer counts down to 0, then the scene reloads;
    /// with Timer at 3 the reload comes after about 3 seconds.
    /// </summary>
    private IEnumerator TimerWork()
    {
        // Время вышло, перезапуск сцены
        if (Timer <= 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            yield break;
        }

        // Квест выполнен, таймер скрывается
        if (QuestManager.QuestN == stopQuest)
        {
            TimerText.gameObject.SetActive(false);
            yield break;
        }

        TimerText.text = Timer.ToString();
        Timer--;

        yield return new WaitForSeconds(1f);

        StartCoroutine(TimerWork());
    }
}
