using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>Диалог объекта: показывает его реплики по очереди в окне диалога</summary>
public class DialogueInteractive : MonoBehaviour
{
    [SerializeField] private List<string> Lines;
    [SerializeField] private TMP_Text DialogueText;
    // Сколько секунд показывается каждая реплика
    [SerializeField] private float LineTime = 3f;

    /// <summary>Запускает диалог, если не идет другой диалог или телепорт</summary>
    public void StartDialogue()
    {
        if (dialogue_trigger.isInteracting)
        {
            return;
        }

        StartCoroutine(ShowLines());
    }

    /// <summary>Показывает реплики одну за другой, затем очищает окно</summary>
    private IEnumerator ShowLines()
    {
        dialogue_trigger.isInteracting = true;
        foreach (var line in Lines)
        {
            DialogueText.text = line;
            yield return new WaitForSeconds(LineTime);
        }

        DialogueText.text = "";
        dialogue_trigger.isInteracting = false;
    }
}

/// <summary>Пока флаг поднят (идет диалог или телепорт), новый диалог не начинается</summary>
public static class dialogue_trigger
{
    public static bool isInteracting;
}
