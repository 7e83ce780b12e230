using UnityEngine;
using UnityEngine.UI;

/// <summary>Логика движения игрока и взаимовдействия со всем подряд</summary>
/// <param name="Inventory">Логика взматодейтсвия с предметами реализована здесь. Записывает предмет и выбрасывает старый</param>
/// <param name="InputManager">Взаимодействие Input System</param>
/// <param name="rb">Для движения</param>
/// <param name="hitCollider">Ищемый коллайдер для взаимодействия</param>
/// <param name="LastCollider">Для отображение имени объекта при фокусе на нем</param>
/// <param name="LastItem">Для отображения имени предмке при фокусе на нем</param>
/// <param name="isStunned">Ни с чем не может взаимодействовать</param>
/// <param name="noiseValue">В свзи с действиями увеличивает громкость витстеля</param>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement2D : MonoBehaviour
{
    // Интеракция
    [Header("Interact")]
    [SerializeField] private Vector3 Size;
    [SerializeField] private LayerMask InteractMask;
    
    // Анимация на сильный шум
    [Header("Noise level")]
    [SerializeField] private Image NoiseLevel;
    [SerializeField] private float NoiseReductionTime;
    /// <summary>
    /// Interacting adds 20, picking up an item adds 10, and the meter shows NoiseValue / 100, so
    /// 100 fills it.
    /// </summary>
    private float NoiseValue = 0f;
    
    /// <summary>
    /// Static, so it survives scene loads, but OnEnable clears it.
    /// </summary>
    public static Items Inventory;
    private InputManager InputManager;

    public UnityEngine.InputSystem.InputAction Interact;
    public UnityEngine.InputSystem.InputAction LadderMove;
    
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private Animator anim;
    private bool grounded;
    private Collider2D hitCollider;
    
    private InteractObject<bool> LastCollider;
    private InteractObject<Items> LastItem;
    public static bool isStunned = false;
    
    // Движение
    [SerializeField] private float moveSpeed = 5f;
    
    /// <summary>Вызывается при всех взаимодействиях. (Кроме предметов)</summary>
    public static event System.Action<InteractObject<bool>> OnInteract;
    /// <summary>Вызывается для проверки квеста</summary>
    public static event System.Action<Items> TakeItem;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();

        // InputManager.Instance has to exist before this Awake runs.
        InputManager = InputManager.Instance;
        
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void OnEnable()
    {
        // Инит первоначальных значений
        Inventory = null;
        
        Interact = InputManager.Actions.Player.Interact;
        Interact.performed += OnInteractPerformed;
        Interact.Enable();

        LadderMove = InputManager.Actions.Player.LadderMove;
        // Both actions share one handler, which tells them apart by context.action.
        LadderMove.performed += OnInteractPerformed;
        LadderMove.Enable();
        
        DoorManager.PlayerStay += OnStunned;
        DoorManager.PlayerMove += OffStunned;
        
        StartCoroutine(Megaphone());
    }

    private void OnDisable()
    {
        // Отключение функционала
        Interact.performed -= OnInteractPerformed;
        Interact.Disable();
        
        LadderMove.performed -= OnInteractPerformed;
        LadderMove.Disable();
        
        DoorManager.PlayerStay -= OnStunned;
        DoorManager.PlayerMove -= OffStunned;
        
        StopAllCoroutines();
    }

    void FixedUpdate()
    {
        // While stunned, the hint is hidden, the run animation stops and the player stands still
        // horizontally.
        if (isStunned)
        {
            rb.linearVelocity = new Vector2(0, rb.linearVelocity.y);
            if (LastCollider != null)
            {
                LastCollider.CanvasActive(false);
            }

            anim.SetBool("Run", false);
            return;
        }
        
        // Чтение ввода
        Vector2 move = InputManager.Actions.Player.Move.ReadValue<Vector2>();

        // Отзеркаливание спрайта
        sr.flipX = move.x switch
        {
            > 0 => false,
            < 0 => true,
            _ => sr.flipX
        };

        // Анимация ходьбы
        if (rb.linearVelocityX != 0)
        {
            anim.SetBool("Run", true);
        }
        else
        {
            anim.SetBool("Run", false);
        }
        
        // Движение
        rb.linearVelocity = new Vector2(move.x * moveSpeed, rb.linearVelocity.y);
        
        // Создает облако в котором ищет все подходящие объекты в InteractMask. В Unity отсутствует обводка, а свои одеть было лень, поэтому примитивные средства
        hitCollider = Physics2D.OverlapBox(transform.position, new Vector2(Size.x, Size.y), 0, InteractMask);
        if (hitCollider != null)
        {
            // Если объект есть то проверка на его интерактивность периметра и включение Canvas если все совпадает
            if (hitCollider.TryGetComponent(out InteractObject<bool> Obj))
            {
                // The first focused object is stored; its canvas appears on the next step, once
                // LastCollider equals Obj.
                if (LastCollider == null)
                {
                    LastCollider = Obj;
                }

                if (LastItem)
                {
                    LastItem.CanvasActive(false);
                }

                if (LastCollider != Obj)
                {
                    LastCollider.CanvasActive(false);
                    LastCollider = Obj;
                }
                else
                {
                    Obj.CanvasActive(true);
                }
            }
            // То же самое только для предметов
            else if(hitCollider.TryGetComponent(out ItemObject itemObject))
            {
                if (!LastItem)
                {
                    LastItem = itemObject;
                }

                if (LastCollider)
                {
                    LastCollider.CanvasActive(false);
                }

                // Switching items hides the old hint; the new one shows on the next step.
                if (LastItem != itemObject)
                {
                    LastItem.CanvasActive(false);
                    LastItem = itemObject;
                }
                else
                {
                    itemObject.CanvasActive(true);
                }
            }
        }
        else
        {
            if (LastCollider)
            {
                LastCollider.CanvasActive(false);
            }

            if (LastItem)
            {
                LastItem.CanvasActive(false);
            }
        }
    }

    /// <summary>Запускает интерактивный код при открытии или закрытии дверей, локов, работа с предметами</summary>
    private void OnInteractPerformed(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        // Stunned blocks all input, including ladders, until the lock is opened.
        if (isStunned) return;
        if (hitCollider != null)
        {
            // Ladders are interactive objects but move only through LadderMove, not through
            // Interact.
            if (context.action == Interact)
            {
                // Если объект есть InteractObject
                if (hitCollider.TryGetComponent(out InteractObject<bool> Obj))
                {
                    // Событие о доступности взаимодействия
                    OnInteract?.Invoke(Obj);
                    // Само взаимодействие
                    Obj.OnInteract(transform);
                    // Увеличивет шум
                    NoiseValue += 20;
                }
                else if (hitCollider.TryGetComponent(out ItemObject itemObject))
                {
                    // В ином случае инит предмета к переменной для дальнейшего его использования
                    Items item = itemObject.OnInteract(transform);
                    if (!item) return;
                    
                    // Событие о том что игрок что-то поднял
                    TakeItem?.Invoke(item);

                    // Если инвентарь пуст, то предмет берется, а объект уничтожается, иначе старый предмет выбрасывается
                    if (item != null && InventoryIsEmpty())
                    {
                        Inventory = item;

                        Debug.Log(transform.name + " поднял " + item.name);
                    }
                    else
                    {
                        // The held item is dropped as its prefab.
                        DropInventory();

                        Inventory = item;
                        Debug.Log(transform.name + " заменил предмет на " + item.name);
                    }

                    // The picked-up world object goes whether or not something was held.
                    Destroy(hitCollider.gameObject);
                    
                    NoiseValue += 10;
                }
            }
            else if (context.action == LadderMove)
            {
                if (hitCollider.TryGetComponent(out Ladder Lad))
                {
                    Lad.OnInteract(transform);
                }
            }
        }
    }

    /// <summary>Постепенно снижает уровень шума и обновляет индикатор</summary>
    private System.Collections.IEnumerator Megaphone()
    {
        if (!NoiseLevel)
        {
            yield break;
        }
        
        if (NoiseValue > 0)
        {
            NoiseValue--;
        }
        else
        {
            // Clamps the value so it never goes below 0.
            NoiseValue = 0;
        }

        NoiseLevel.fillAmount = NoiseValue / 100;
        
        yield return new WaitForSeconds(NoiseReductionTime);
        
        StartCoroutine(Megaphone());
    }

    /// <summary>Возвращает true если инвентарь пуст</summary>
    private bool InventoryIsEmpty()
    {
        if (Inventory == null)
        {
            return true;
        }

        return false;
    }
    
    public Items GetInventory()
    {
        return Inventory;
    }

    /// <summary>Выбрасывает предмет</summary>
    public void DropInventory()
    {
        if (!InventoryIsEmpty())
        {
            Instantiate(Inventory.Prefab, transform.position, Quaternion.identity);
            Debug.Log($"{transform.name} выкинул {Inventory.Prefab.name}");
            Inventory = null;
        }
    }

    /// <summary>
    /// Static, because the stun flag is shared by every player.
    /// </summary>
    private static void OnStunned()
    {
        isStunned = true;
    }
    
    private static void OffStunned()
    {
        isStunned = false;
    }
    
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position, Size);
    }
}
