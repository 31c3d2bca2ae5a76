using Inventory.Args;
using UnityEngine;

namespace Inventory.ItemTypes
{
    /// <summary>
    /// An item can be anything, that will be added to the inventory.
    /// An item may have different properties that define it's usage.
    /// </summary>
    public interface IItem
    {
        /// <summary>
        /// A consumable item (ConsumeAble is true) will be destroyed on use, that means after being used it will be removed from the inventory.
        /// ConsumeAble behavior is triggered if the item is used via the inventory.
        /// </summary>
        bool Consumable { get; }

        /// <summary>
        /// Direct reference to the gameobject to manipulate within item method calls if neccesary.
        /// </summary>
        GameObject GameObjectReference { get; }

        /// <summary>
        /// The name of the item.
        /// </summary>
        string ItemName { get; }

        /// <summary>
        /// Prefabreference to instantiate gameobjects for the inventory when not created yet.
        /// </summary>
        IItem PrefabReference { get; }
        /// <summary>
        /// When true, the item is meant to appear in the inventory display.
        /// </summary>
        bool ShowInInventory { get; }

        /// <summary>
        /// A StackAble item (StackAble = true) will be shown as a stack in the inventory and can contain more than on item of the same type. (i.e. resoure)
        /// </summary>
        bool StackAble { get; }

        /// <summary>
        /// An item that is UseAble (UseAble = true) can be used directly via the inventory.
        /// Items that are not UseAble will have no reaction when use is executed via the inventory.
        /// The method UseItem can still be called but will not change any item state or behavior when UseAble = false.
        /// </summary>
        bool UseAble { get; }

        /// <summary>
        /// Should be called when an item is added to the inventory.
        /// The item can perform different tasks based on this method, i.e. the weapon will change state to aquired.
        /// </summary>
        void OnItemAddedToInventory();

        /// <summary>
        /// Should be called when an item is removed from the inventory.
        /// The item can perform different tasks based on this method.
        /// </summary>
        void OnItemRemovedFromInventory();

        /// <summary>
        /// Method to parametrize different behavior of items when used.
        /// </summary>
        /// <param name="args">Parameters for the item to use.</param>
        void UseItem(IItemUsageArgs args);
    }
}
