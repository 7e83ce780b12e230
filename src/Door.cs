/*
 * Teleports the player to a spawn point behind a screen fade, and swaps the camera confiner's
 * bounds while the screen is covered. If an item is required and the inventory doesn't match it, a
 * dialogue plays instead. The coroutine sets static flags that stun the player and block dialogue
 * and further teleports for about one second.
 */
using UnityEngine;
using Unity.Cinemachine;
using System.Collections;

public class Door : InteractObject<bool>
{
    Animator panel;
    public Transform spawnP;
    /// <summary>
    /// Static, so while one door is teleporting, every door refuses to start another.
    /// </summary>
    public static bool isTping;
    [SerializeField] Collider2D camSize;
    Transform pl;
    CinemachineConfiner2D CineCam;
    public bool active = true;
    public Items required;
    private void Start()
    {
        panel = GameObject.Find("Transition").GetComponent<Animator>();
        CineCam = GameObject.FindWithTag("SineCam").GetComponent<CinemachineConfiner2D>();
    }
    public override bool OnInteract(Transform player)
    {
        if (pl == null)
        {
            // Only the first interacting transform is cached, and later teleports move that same
            // transform.
            pl = player;
        }
        if (required)
        {
            if (PlayerMovement2D.Inventory == required)
            {
                if (!isTping && active)
                {
                    StartCoroutine(tp());
                }
            }
            else GetComponent<DialogueInteractive>().StartDialogue();
            // Reports the interaction as handled whether or not a teleport started.
            return true;
        }
        if (!isTping && active)
        {
            StartCoroutine(tp());
        }
        return true;
    }
    IEnumerator tp()
    {
        PlayerMovement2D.isStunned = true;
        isTping = true;
        dialogue_trigger.isInteracting = true;
        panel.Play("fadeIn");
        yield return new WaitForSeconds(0.5f);
        // The bounds change halfway through, after the 0.5 s fade-in, so the camera jump is
        // hidden.
        CineCam.BoundingShape2D = camSize;
        pl.position = spawnP.position;
        panel.Play("fadeOut");
        yield return new WaitForSeconds(0.5f);
        isTping = false;
        PlayerMovement2D.isStunned = false;
        dialogue_trigger.isInteracting = false;
    }
}
