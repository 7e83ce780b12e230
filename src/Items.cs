using UnityEngine;

/// <summary>Данные предмета, который игрок может носить в инвентаре</summary>
[CreateAssetMenu(fileName = "NewItem", menuName = "Inventory/Item")]
public class Items : ScriptableObject
{
    public string Title;
    // Объект, который появляется при выбрасывании предмета
    public GameObject Prefab;
}
