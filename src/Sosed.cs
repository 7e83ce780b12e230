/*
 * Interactable that checks the current quest number. On a match it removes its canvas and
 * collider, shows the bed, starts the first dialogue and plays a three-second animation. Otherwise
 * it starts the second dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sosed : InteractObject<bool>
{
    [SerializeField] private DialogueInteractive dialogue;
    [SerializeField] private DialogueInteractive dialogue_2;
    [SerializeField] private GameObject Bed;
    [SerializeField] private int QuestN;
    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }
    public override bool OnInteract(Transform player)
    {
        if (QuestN == QuestManager.QuestN)
        {
            Destroy(Canvas);
            Bed.SetActive(true);
            dialogue.StartDialogue();
            Destroy(GetComponent<Collider2D>());
            // The coroutine starts before the component is disabled, and Unity keeps running it
            // afterwards.
            StartCoroutine(Anim());
            enabled = false;
        }
        else
        {
            dialogue_2.StartDialogue();
        }
        // Returns true in both branches.
        return true;

    }
    private IEnumerator Anim()
    {
        anim.SetBool("Duh", true);
        yield return new WaitForSeconds(3f);
        anim.SetBool("Duh", false);
    }
}
