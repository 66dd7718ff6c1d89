/*
 * Defines three outcomes for a part choice. Cancel comes first, so it is the default value.
 */
namespace RalleLor.WorkDetail.WorkSheet
{
    public enum SelectedPart {Cancel, Stock, Supplier}
}
