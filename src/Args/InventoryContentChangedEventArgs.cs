/*
 * Payload the inventory broadcasts as "InventoryContentChanged" after an item is stored or
 * removed; one list holds that item and the other is empty.
 */
using System;
using System.Collections.Generic;
using Inventory.ItemTypes;

namespace Inventory.Args
{
    public class InventoryContentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The lists are stored as passed, not copied.
        /// </summary>
        public InventoryContentChangedEventArgs(IList<IItem> addedItems, IList<IItem> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<IItem> AddedItems { get; private set; }
        public IList<IItem> RemovedItems { get; private set; }
    }
}
