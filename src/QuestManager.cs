using UnityEngine;
using System;
using System.Collections.Generic;
using TMPro;

/// <summary>Квесты. Квесты загружаются статикой, при загрузке под именем QuestManager создаются квесты, которые есть на сцене. Нет привязки к определенной комнате квеста</summary>
/// <param name="Quests">Поле для заполнения редактора</param>
/// <param name="QuestTitle">.Для отображения квеста. Поле для редактора</param>
/// <param name="StaticQuests">Квест загружает Quests в static</param>
/// <param name="StaticQuestTitle">QuestTitle в static</param>
/// <param name="QuestN">Индекс квеста</param>
/// <param name="NewQuest">Подписывает на событие и открывает при срабатывании QuestText</param> 
public class QuestManager : MonoBehaviour
{
    [SerializeField] private List<Quest> Quests;
    [SerializeField] private TMP_Text QuestTitle;
    
    private static List<Quest> StaticQuests;
    public static int QuestN;
    private static TMP_Text StaticQuestTitle;
    
    // Открывает уведомление о квесте с именем. Не получилось при загрузке открыть QuestText. Пришлось делать здесь
    public static event System.Action<int> NewQuest;

    /// <summary>
    /// The event passes the old index before it increments; on the last quest nothing happens.
    /// </summary>
    public static void NextQuest()
    {
        // Если квест не последний, то переходит к следующему и перезаписывает текст квеста
        if (QuestN < StaticQuests.Count - 1)
        {
            NewQuest?.Invoke(QuestN);
            QuestN++;
            ReloadText();
        }
    }
    
    // Перезапись текста
    private static void ReloadText()
    {
        StaticQuestTitle.text = StaticQuests[QuestN].Title;
    }

    private void OnEnable()
    {
        // Обнуление переменных на всякий случай
        QuestN = 0;

        // Копирую значения в static, чтобы к ним можно было обращаться извне
        StaticQuests = Quests;
        StaticQuestTitle = QuestTitle;
        ReloadText();
        
        // подписка на события
        PlayerMovement2D.OnInteract += PlayerInteract;
        PlayerMovement2D.TakeItem += TakeItem;
        LockManager.OnOpen += OpenDoor;
    }
    private void OnDisable()
    {
        // Отписка
        PlayerMovement2D.OnInteract -= PlayerInteract;
        PlayerMovement2D.TakeItem -= TakeItem;
        LockManager.OnOpen -= OpenDoor;
    }

    /// <summary>Вызывается после срабатывания события</summary>
    /// <param name="obj">Объект для квеста</param>
    public static void PlayerInteract(InteractObject<bool> obj)
    {
        // если нет, то на выход
        if (!StaticQuests[QuestN].Object)
        {
            return;
        }
        // если совпадает, то следующий квест
        if (obj == StaticQuests[QuestN].Object)
        {
            NextQuest();
        }
    }
    
    // Обработчики для различных объектов
    /// <summary>Обработчик для LockManager</summary>
    private static void OpenDoor(LockManager lm)
    {
        if (!StaticQuests[QuestN].lm)
        {
            return;
        }
        if (lm == StaticQuests[QuestN].lm)
        {
            NextQuest();
        }
    }
    
    /// <summary>Обработчик для Items</summary>
    public static void TakeItem(Items Item)
    {
        if (!StaticQuests[QuestN].Item)
        {
            return;
        }

        if (Item == StaticQuests[QuestN].Item)
        {
            NextQuest();
        }
    }
}

/// <summary>Инструментарий для квеста</summary>
[Serializable] public class Quest
{
    public string Title;
    
    public InteractObject<bool> Object;
    public LockManager lm;
    public Items Item;
}
