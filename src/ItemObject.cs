/*
 * Abstract asset base storing an item's prefab, type, value and description.
 */
using UnityEngine;

public abstract class ItemObject : ScriptableObject
{
    public GameObject prefab;
    public ItemType type;
    public int ItemValue;
    [TextArea(15, 20)]
    public string Description;

}
