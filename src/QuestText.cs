using UnityEngine;

/// <summary>Если квест перключается происходит анимация для предупреждения</summary>
public class QuestText : MonoBehaviour
{
    // хеш анимации destroy для быстрой загрузки
    private static readonly int DestroyTrigger = Animator.StringToHash("Destroy");

    private void OnEnable()
    {
        // подписка на событие
        QuestManager.NewQuest += DisableText;
    }

    private void OnDisable()
    {
        // отписка
        QuestManager.NewQuest -= DisableText;
    }

    /// <summary>Вызывет анимацию destroy</summary>
    /// <param name="questIndex">Индекс квеста, нужен чтобы подходил к событию</param>
    private void DisableText(int questIndex)
    {
        GetComponent<Animator>().SetTrigger(DestroyTrigger);
    }
    
    /// <summary>Метод вызывется анимацией для уничтожения объекта</summary>
    private void DestroyText()
    {
        Destroy(gameObject);
    }
}
