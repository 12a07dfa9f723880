/*
 * Names the kinds of item composition a reply reports; the only kind listed is rune composition.
 */
namespace core.ProtoEnum
{
    /// <summary>
    /// S_CompositeItem.type.
    /// </summary>
    public enum ItemCompositeType
    {
        COMPOSITE_TYPE_RUNE = 1
    }
}
