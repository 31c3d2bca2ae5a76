/*
 * Event payload carrying one item; the inventory's "AddItem" listener passes ItemToAdd straight to
 * AddItem.
 */
using System;
using Inventory.ItemTypes;

namespace Inventory.Args
{
    public class AddItemEventArgs : EventArgs
    {
        public AddItemEventArgs(IItem itemToAdd)
        {
            ItemToAdd = itemToAdd;
        }

        public IItem ItemToAdd { get; private set; }
    }
}
