using UnityEngine;

/// <summary>Основа для объектов для взаимодействия</summary>
public class InteractObject<T> : MonoBehaviour
{
    [SerializeField] private protected GameObject Canvas;
    /// <summary>
    /// Subclasses override this; the base only logs, and it returns default (false or null).
    /// </summary>
    public virtual T OnInteract(Transform player)
    { 
        Debug.Log("Со мной(" + transform.name + ") поработал " + player.name);
        return default;
    }
    
    /// <summary>Вызывается для отображения или сокрытия информации об интерактивном объекте как, например, "Нажми чтобы подать"</summary>
    public void CanvasActive(bool value)
    {
        // Objects without a hint canvas just skip showing it.
        if (Canvas == null) return;
        Canvas.SetActive(value);
    }
}
