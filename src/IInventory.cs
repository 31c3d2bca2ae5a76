using System.Collections.Generic;
using System.Linq;
using Inventory.Args;
using Inventory.ItemTypes;

namespace Inventory
{
    /// <summary>
    /// Contract for the player's inventory; items are looked up by ItemName, and removal by name or
    /// by instance returns null when nothing matches.
    /// </summary>
    public interface IInventory
    {
        /// <summary>
        /// Returns an ordered list of all items of the inventory.
        /// </summary>
        IOrderedEnumerable<IItem> Items { get; }

        /// <summary>
        /// Returns a dictionary containing the types and number of items of the inventory.
        /// </summary>
        IDictionary<string, int> ItemTypeCounts { get; }

        /// <summary>
        /// Adds an item to the inventory.
        /// This method should always be used to add items to the inventory. Only through the use of this method items will have the correct behavior.
        /// </summary>
        /// <param name="item"></param>
        void AddItem(IItem item);

        /// <summary>
        /// Returns the first item with the given name.
        /// If no item with this name is found null will be returned.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <returns>Item or null</returns>
        IItem GetItem(string name);

        /// <summary>
        /// Returns a list of all items that are of the generic type.
        /// </summary>
        /// <typeparam name="T">The type of the items.</typeparam>
        /// <returns>List of generic type items.</returns>
        IList<T> GetItemsOfType<T>() where T : IItem;

        /// <summary>
        /// Removes all items from the inventory.
        /// The method OnItemRemovedFromInventory will be called for every item.
        /// </summary>
        void RemoveAllItemsFromInventory();

        /// <summary>
        /// Removes all items from the inventory.
        /// </summary>
        /// <param name="callItemRemovedFromInventory">If true, the method OnItemRemovedFromInventory will be called for every item.</param>
        void RemoveAllItemsFromInventory(bool callItemRemovedFromInventory);

        /// <summary>
        /// Removes the first item with the given name from the inventory.
        /// The method OnItemRemovedFromInventory will be called if the item is removed from the inventory.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        /// <returns>The removed item or null, if the name is not in inventory.</returns>
        IItem RemoveItem(string itemName);

        /// <summary>
        /// Removes the first item with the given name from the inventory.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        /// <param name="callItemRemovedFromInventory">If true, the method OnItemRemovedFromInventory will be called if the item is removed from the inventory.</param>
        /// <returns>The removed item or null, if the name is not in inventory.</returns>
        IItem RemoveItem(string itemName, bool callItemRemovedFromInventory);

        /// <summary>
        /// Removes the given item if it is present in the inventory.
        /// The method OnItemRemovedFromInventory will be called if the item is removed from the inventory.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>The removed item or null, if the item is not present in the inventory.</returns>
        IItem RemoveItem(IItem item);

        /// <summary>
        /// Uses the item if it is present in the inventory, otherwise an ItemNotContainedInInventoryException will be thrown.
        /// If it is a consumable Item, it will be removed from the inventory when used.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <exception cref="ItemNotContainedInInventoryException"></exception>
        void UseItem(string name, IItemUsageArgs args);

        /// <summary>
        /// Uses the item if it is present in the inventory, otherwise an ItemNotContainedInInventoryException will be thrown.
        /// If it is a consumable Item, it will be removed from the inventory when used.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="args"></param>
        /// <exception cref="ItemNotContainedInInventoryException"></exception>
        void UseItem(IItem item, IItemUsageArgs args);

        /// <summary>
        /// Removes the given item if it is present in the inventory.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <param name="callItemRemovedFromInventory">If true, the method OnItemRemovedFromInventory will be called if the item is removed from the inventory.</param>
        /// <returns>The removed item or null, if the item is not present in the inventory.</returns>
        IItem RemoveItem(IItem item, bool callItemRemovedFromInventory);
    }
}
