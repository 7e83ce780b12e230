/*
 * Creates one persistent InputManager before the first scene loads and gives it an enabled
 * InputSystem_Actions set. Any extra copies destroy themselves in Awake.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public InputSystem_Actions Actions;

    public static InputManager Instance { get; private set; }

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Init()
    {
        if (Instance != null)
            return;

        GameObject go = new GameObject("InputManager");
        // AddComponent runs Awake before Instance is assigned, so that Awake sees null and creates
        // the actions.
        Instance = go.AddComponent<InputManager>();
        DontDestroyOnLoad(go);
    }

    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Actions = new InputSystem_Actions();
        Actions.Enable();
    }

    public void OnDestroy()
    {
        // Only the registered instance tears down input, so destroying a duplicate leaves the
        // shared actions enabled.
        if (Instance == this)
        {
            Actions.Disable();
            Actions = null;
            Instance = null;
        }
    }
}
