using Inventory.Args;
using Inventory.ItemTypes;
using UnityEngine;

namespace Inventory.Tests
{
    /// <summary>
    /// An item that records the inventory's calls on it.
    /// </summary>
    public class TestItem : IItem
    {
        public TestItem(string itemName, bool stackAble = false, bool consumable = false)
        {
            ItemName = itemName;
            StackAble = stackAble;
            Consumable = consumable;
        }

        public bool Consumable { get; private set; }
        public GameObject GameObjectReference { get; private set; }
        public string ItemName { get; private set; }
        public IItem PrefabReference { get; private set; }
        public bool ShowInInventory { get; private set; }
        public bool StackAble { get; private set; }
        public bool UseAble { get; private set; }
        public int AddedCalls { get; private set; }
        public int RemovedCalls { get; private set; }
        /// <summary>
        /// Stays null until UseItem runs, so tests can use a null check to show an item was never
        /// used.
        /// </summary>
        public IItemUsageArgs UsedWith { get; private set; }

        public void OnItemAddedToInventory()
        {
            AddedCalls++;
        }

        public void OnItemRemovedFromInventory()
        {
            RemovedCalls++;
        }

        public void UseItem(IItemUsageArgs args)
        {
            UsedWith = args;
        }
    }

    /// <summary>
    /// A second item type, for the lookups by type.
    /// </summary>
    public class TestWeapon : TestItem
    {
        /// <summary>
        /// Takes the default flags from TestItem, so a weapon is neither stackable nor consumable.
        /// </summary>
        public TestWeapon(string itemName) : base(itemName)
        {
        }
    }
}
