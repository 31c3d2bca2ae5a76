/*
 * Thrown by UseItem when the item, looked up by name or by reference, is absent.
 */
using System;

namespace Inventory.Exceptions
{
    public class ItemNotContainedInInventoryException : Exception
    {
        public ItemNotContainedInInventoryException(string message): base(message)
        {
        }
    }
}
