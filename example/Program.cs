/*
 * Runs one pass of the game's inventory flow on the console. It builds the message bus and an
 * inventory tied to it, then prints each content change the bus reports. Items arrive both by
 * direct calls and by an "AddItem" message, and the program lists the items and per-name counts.
 * It then uses a consumable item, reports the error from using an item that isn't held, and
 * removes items until none are left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inventory.Args;
using Inventory.Exceptions;
using Inventory.ItemTypes;
using UnityAdapter.Args;
using UnityEngine;
using Bus = Communication.Implementation.Communication;

/// <summary>
/// Does the game's part: makes the bus and the inventory, then adds, lists, uses and removes items.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var communication = new Bus.Communication();
        var inventory = new Inventory.Inventory(communication, new ApplicationCoreConfig());
        // The bus casts each event's args to InventoryContentChangedEventArgs for this listener,
        // so any broadcast under this name with other args would throw InvalidCastException.
        communication.SubscribeToEvent("InventoryContentChanged",
            new Bus.EventListener<InventoryContentChangedEventArgs>(e =>
                Console.WriteLine("Changed: +{0} -{1}", Names(e.AddedItems), Names(e.RemovedItems))));

        inventory.AddItem(new Item("Sword", false, false));
        inventory.AddItem(new Item("Arrow", true, false));
        inventory.AddItem(new Item("Potion", false, true));
        var arrow = new Item("Arrow", true, false);
        // Reaches the inventory through the bus rather than by a direct call; arrow is kept so
        // that this exact instance can be removed later.
        communication.BroadcastEvent("AddItem", new AddItemEventArgs(arrow));

        Console.WriteLine("Items: {0}", Names(inventory.Items));
        foreach (var count in inventory.ItemTypeCounts)
        {
            Console.WriteLine("{0}: {1}", count.Key, count.Value);
        }

        // Null args are fine here because Item.UseItem ignores them.
        inventory.UseItem("Potion", null);
        try
        {
            // "Shield" was never added, so this call is expected to throw.
            inventory.UseItem("Shield", null);
        }
        catch (ItemNotContainedInInventoryException e)
        {
            Console.WriteLine(e.Message);
        }

        // Removes the message-added Arrow by reference; the first Arrow stays until the next line.
        inventory.RemoveItem(arrow);
        inventory.RemoveAllItemsFromInventory();
        Console.WriteLine("Left: {0}", Names(inventory.Items));
    }

    private static string Names(IEnumerable<IItem> items)
    {
        // An empty sequence gives an empty string, so "Left:" then prints nothing after it.
        return String.Join(", ", items.Select(x => x.ItemName));
    }

    /// <summary>
    /// The minimal item for the demo: GameObjectReference and PrefabReference stay null, and
    /// ShowInInventory and UseAble stay false because nothing sets them.
    /// </summary>
    private class Item : IItem
    {
        public Item(string name, bool stackAble, bool consumable)
        {
            ItemName = name;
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

        public void OnItemAddedToInventory()
        {
        }

        public void OnItemRemovedFromInventory()
        {
        }

        public void UseItem(IItemUsageArgs args)
        {
            Console.WriteLine("Used {0}", ItemName);
        }
    }
}
