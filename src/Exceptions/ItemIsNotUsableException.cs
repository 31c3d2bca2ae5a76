/*
 * Exception that carries the item that could not be used, plus the message passed to the base
 * Exception.
 */
using System;
using Inventory.ItemTypes;

namespace Inventory.Exceptions
{
    public class ItemIsNotUsableException : Exception
    {
        public ItemIsNotUsableException(IItem item, string message) : base(message)
        {
            Item = item;
        }

        public IItem Item { get; private set; }
    }
}
