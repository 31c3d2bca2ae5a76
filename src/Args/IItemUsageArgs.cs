namespace Inventory.Args
{
    /// <summary>
    /// Parameters handed to an item when it is used; the inventory only passes them on.
    /// </summary>
    public interface IItemUsageArgs
    {
    }
}
