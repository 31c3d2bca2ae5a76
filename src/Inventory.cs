using System;
using System.Collections.Generic;
using System.Linq;
using Communication.Implementation.Communication;
using Communication.Interface;
using Inventory.Args;
using Inventory.Exceptions;
using Inventory.ItemTypes;
using UnityAdapter.Args;

namespace Inventory
{
    /// <summary>
    /// Items are grouped by ItemName, so each key maps to a list of every instance with that name,
    /// and a key is dropped once its list becomes empty.
    /// </summary>
    public class Inventory : IInventory
    {
        private readonly ICommunication _communication;
        private readonly Dictionary<string, IList<IItem>> _inventoryDict;
        /// <summary>
        /// Cached sorted view, rebuilt by Items only after _itemsChanged is set.
        /// </summary>
        private IOrderedEnumerable<IItem> _orderedItems;

        public Inventory(ICommunication communication, ApplicationCoreConfig config)
        {
            _inventoryDict = new Dictionary<string, IList<IItem>>();
            _communication = communication;
            // Lets other game parts add items by broadcasting "AddItem" instead of holding a
            // reference to this inventory.
            _communication.SubscribeToEvent("AddItem", new EventListener<AddItemEventArgs>(AddItemToInventoryListener));
        }

        #region IInventory Members

        /// <summary>
        /// Returns an ordered list of all items of the inventory.
        /// </summary>
        public IOrderedEnumerable<IItem> Items
        {
            get
            {
                // Rebuilds only when a change was broadcast since the last read; otherwise the
                // same ordered sequence is returned.
                if (_itemsChanged)
                {
                    _itemsChanged = false;
                    var allItems = new List<IItem>();
                    foreach (var itemEntry in _inventoryDict)
                    {
                        allItems.AddRange(itemEntry.Value);
                    }
                    // OrderBy is lazy, but it runs over the copied allItems list, so later changes
                    // to the dictionary do not alter this snapshot.
                    _orderedItems = allItems.OrderBy(x => x.ItemName);
                }
                return _orderedItems;
            }
        }

        /// <summary>
        /// Returns a dictionary containing the types and number of items of the inventory.
        /// </summary>
        public IDictionary<string, int> ItemTypeCounts
        {
            get
            {
                // A fresh dictionary each call, so callers cannot change the counts held
                // internally; for example two stacked "Arrow" items give Arrow = 2.
                var output = new Dictionary<string, int>();
                foreach (var itemEntry in _inventoryDict)
                {
                    output[itemEntry.Key] = itemEntry.Value.Count;
                }
                return output;
            }
        }

        /// <summary>
        /// Adds an item to the inventory.
        /// This method should always be used to add items to the inventory. Only through the use of this method items will have the correct behavior.
        /// Furthermore the method OnItemAddedToInventory of the item will be called.
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(IItem item)
        {
            // A non-stackable item whose name already exists is not stored, so it is not called
            // and no add is broadcast.
            if (_inventoryDict.ContainsKey(item.ItemName))
            {
                if (item.StackAble)
                {
                    _inventoryDict[item.ItemName].Add(item);
                }
                else
                {
                    return;
                }
            }
            else
            {
                _inventoryDict[item.ItemName] = new List<IItem> {item};
            }
            item.OnItemAddedToInventory();
            InventoryContentChanged(new List<IItem> {item});
        }

        /// <summary>
        /// Returns the first item with the given name.
        /// If no item with this name is found null will be returned.
        /// </summary>
        /// <param name="name">The name of the item.</param>
        /// <returns>Item or null</returns>
        public IItem GetItem(string name)
        {
            if (_inventoryDict.ContainsKey(name))
            {
                // Keys with empty lists are removed, so this returns the oldest stored instance
                // with that name.
                return _inventoryDict[name].DefaultIfEmpty(null).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Returns a list of all items that are of the generic type.
        /// </summary>
        /// <typeparam name="T">The type of the items.</typeparam>
        /// <returns>List of generic type items.</returns>
        public IList<T> GetItemsOfType<T>() where T : IItem
        {
            // Flattens every name group and keeps only instances of T, ignoring the ItemName
            // grouping.
            return _inventoryDict.Values.SelectMany(x => x).OfType<T>().ToList();
        }

        /// <summary>
        /// Removes all items from the inventory.
        /// </summary>
        /// <param name="callItemRemovedFromInventory">If true, the method OnItemRemovedFromInventory will be called for every item.</param>
        public void RemoveAllItemsFromInventory(bool callItemRemovedFromInventory)
        {
            // Items is a snapshot, so RemoveItem can change the dictionary during the loop without
            // breaking the enumeration; each removal also broadcasts its own change.
            foreach (var item in Items)
            {
                RemoveItem(item, callItemRemovedFromInventory);
            }
            // The loop should already leave the dictionary empty; this clears whatever is left.
            _inventoryDict.Clear();
        }

        /// <summary>
        /// Removes all items from the inventory.
        /// The method OnItemRemovedFromInventory will be called for every item.
        /// </summary>
        public void RemoveAllItemsFromInventory()
        {
            RemoveAllItemsFromInventory(true);
        }

        /// <summary>
        /// Removes the first item with the given name from the inventory.
        /// The method OnItemRemovedFromInventory will be called if removed from the inventory.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        /// <returns>The removed item or null, if the name is not in inventory.</returns>
        public IItem RemoveItem(string itemName)
        {
            return RemoveItem(itemName, true);
        }

        /// <summary>
        /// Removes the first item with the given name from the inventory.
        /// The method OnItemRemovedFromInventory will be called if removed from the inventory.
        /// </summary>
        /// <param name="itemName">The name of the item.</param>
        /// <param name="callItemRemovedFromInventory">If false, the method OnItemRemovedFromInventory will not be called.</param>
        /// <returns>The removed item or null, if the name is not in inventory.</returns>
        public IItem RemoveItem(string itemName, bool callItemRemovedFromInventory)
        {
            IItem itemToRemove = null;
            if (_inventoryDict.ContainsKey(itemName))
            {
                // Takes the first instance in insertion order for that name.
                itemToRemove = _inventoryDict[itemName].DefaultIfEmpty(null).FirstOrDefault();
            }
            if (itemToRemove != null)
            {
                _inventoryDict[itemName].Remove(itemToRemove);
                // Drops empty groups so ContainsKey stays true only for names that still hold
                // items.
                if (_inventoryDict[itemName].Count == 0)
                {
                    _inventoryDict.Remove(itemName);
                }
                if (callItemRemovedFromInventory)
                {
                    // The callback runs after the item has left the dictionary, so it sees the
                    // inventory without it.
                    itemToRemove.OnItemRemovedFromInventory();
                }
                InventoryContentChanged(new List<IItem>(), new List<IItem> {itemToRemove});
            }
            return itemToRemove;
        }

        /// <summary>
        /// Removes the given item if it is present in the inventory.
        /// The method OnItemRemovedFromInventory will be called if removed from the inventory.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>The removed item or null, if the item is not present in the inventory.</returns>
        public IItem RemoveItem(IItem item)
        {
            return RemoveItem(item, true);
        }

        /// <summary>
        /// Removes the given item if it is present in the inventory.
        /// The method OnItemRemovedFromInventory will be called if removed from the inventory.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <param name="callItemRemovedFromInventory">If false, the method OnItemRemovedFromInventory will not be called.</param>
        /// <returns>The removed item or null, if the item is not present in the inventory.</returns>
        public IItem RemoveItem(IItem item, bool callItemRemovedFromInventory)
        {
            IItem itemToRemove = null;
            if (_inventoryDict.ContainsKey(item.ItemName))
            {
                // Matches by reference, so another instance with the same name is not removed.
                itemToRemove =
                    _inventoryDict[item.ItemName].DefaultIfEmpty(null).FirstOrDefault(x => x == item);
            }
            if (itemToRemove != null)
            {
                _inventoryDict[item.ItemName].Remove(item);
                if (_inventoryDict[item.ItemName].Count == 0)
                {
                    _inventoryDict.Remove(item.ItemName);
                }
                if (callItemRemovedFromInventory)
                {
                    itemToRemove.OnItemRemovedFromInventory();
                }
                InventoryContentChanged(new List<IItem>(), new List<IItem> {itemToRemove});
            }
            return itemToRemove;
        }

        /// <summary>
        /// Uses the item if it is present in the inventory, otherwise an ItemNotContainedInInventoryException will be thrown.
        /// If it is a consumable Item, it will be removed from the inventory when used.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <exception cref="ItemNotContainedInInventoryException"></exception>
        public void UseItem(string name, IItemUsageArgs args)
        {
            // By name, the first stored instance is the one used.
            var item = GetItem(name);
            if (item != null)
            {
                item.UseItem(args);
                // Consumable is read after UseItem, so the removal reflects the item's state at
                // that point; RemoveItem also calls OnItemRemovedFromInventory.
                if (item.Consumable)
                {
                    RemoveItem(item);
                }
            }
            else
            {
                throw new ItemNotContainedInInventoryException(String.Format(
                    "The item with the specified name {0} is not contained in the inventory.", name));
            }
        }

        /// <summary>
        /// Uses the item if it is present in the inventory, otherwise an ItemNotContainedInInventoryException will be thrown.
        /// If it is a consumable Item, it will be removed from the inventory when used.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="args"></param>
        /// <exception cref="ItemNotContainedInInventoryException"></exception>
        public void UseItem(IItem item, IItemUsageArgs args)
        {
            // Membership is checked by name group and then by instance, so a different object with
            // the same name is rejected.
            if (!IsItemContainedInInventory(item))
            {
                throw new ItemNotContainedInInventoryException(
                    String.Format("The item {0} is not contained in the inventory.", item));
            }
            else
            {
                item.UseItem(args);
                if (item.Consumable)
                {
                    RemoveItem(item);
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts true so the first read of Items builds the cache.
        /// </summary>
        private bool _itemsChanged = true;

        /// <summary>
        /// Adds the given item to the inventory.
        /// </summary>
        /// <param name="e"></param>
        private void AddItemToInventoryListener(AddItemEventArgs e)
        {
            AddItem(e.ItemToAdd);
        }

        private void InventoryContentChanged(IList<IItem> itemsAdded)
        {
            InventoryContentChanged(itemsAdded, new List<IItem>());
        }

        private void InventoryContentChanged(IList<IItem> itemsAdded, IList<IItem> itemsRemoved)
        {
            // The flag is set before the broadcast, so listeners reading Items see the new
            // content.
            _itemsChanged = true;
            _communication.BroadcastEvent("InventoryContentChanged",
                new InventoryContentChangedEventArgs(itemsAdded, itemsRemoved));
        }

        /// <summary>
        /// Tests if the given item is contained in the inventory.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool IsItemContainedInInventory(IItem item)
        {
            // The key check comes first to avoid a KeyNotFoundException from the indexer.
            return _inventoryDict.ContainsKey(item.ItemName) && _inventoryDict[item.ItemName].Contains(item);
        }
    }
}
