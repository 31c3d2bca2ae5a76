/*
 * Internal interface exposing how many charges remain; it does not extend IItem.
 */
namespace Inventory.ItemTypes
{
    internal interface IItemWithLimitedChargesType
    {
        int RemainingCharges { get; }
    }
}
