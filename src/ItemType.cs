/// <summary>
/// Two item kinds: Default, which is the zero value, and Equipment.
/// </summary>
public enum ItemType
{
    Default,
    Equipment
}
