/*
 * Checks the inventory's behaviour through a real message bus. xUnit builds a new instance for
 * each test, so each test starts with an empty inventory, a new bus and an empty change log. The
 * constructor ties the inventory to the bus and records every InventoryContentChanged event in
 * _changes. Tests then drive the inventory directly or through the "AddItem" message and check
 * Items, the counts kept by TestItem, and the recorded changes.
 */
using System.Collections.Generic;
using System.Linq;
using Inventory.Args;
using Inventory.Exceptions;
using Inventory.ItemTypes;
using UnityAdapter.Args;
using Xunit;
using Bus = Communication.Implementation.Communication;

namespace Inventory.Tests
{
    /// <summary>
    /// The inventory's jobs and rules, through a real message bus as the game joins them.
    /// </summary>
    public class InventoryTests
    {
        private readonly Bus.Communication _communication = new Bus.Communication();
        /// <summary>
        /// Holds the content-change events in broadcast order, so _changes.Last() is the most
        /// recent change.
        /// </summary>
        private readonly List<InventoryContentChangedEventArgs> _changes = new List<InventoryContentChangedEventArgs>();
        private readonly Inventory _inventory;

        public InventoryTests()
        {
            _inventory = new Inventory(_communication, new ApplicationCoreConfig());
            _communication.SubscribeToEvent("InventoryContentChanged",
                new Bus.EventListener<InventoryContentChangedEventArgs>(e => _changes.Add(e)));
        }

        /// <summary>
        /// Returns the same instance it was given, so a test can add an item and keep a reference
        /// to it in one step.
        /// </summary>
        private TestItem Add(TestItem item)
        {
            _inventory.AddItem(item);
            return item;
        }

        /// <summary>
        /// An empty args type; tests pass one instance and use Assert.Same to confirm the inventory
        /// hands that very object to the item.
        /// </summary>
        private class UsageArgs : IItemUsageArgs
        {
        }

        [Fact]
        public void AddItemStoresTheItemCallsItAndBroadcastsTheAdd()
        {
            var sword = Add(new TestItem("Sword"));

            // Assert.Single fails unless there is exactly one element, and returns that element.
            Assert.Same(sword, Assert.Single(_inventory.Items));
            Assert.Equal(1, sword.AddedCalls);
            var change = Assert.Single(_changes);
            Assert.Same(sword, Assert.Single(change.AddedItems));
            Assert.Empty(change.RemovedItems);
        }

        [Fact]
        public void AddItemMessagePutsTheItemInTheInventory()
        {
            var sword = new TestItem("Sword");

            _communication.BroadcastEvent("AddItem", new AddItemEventArgs(sword));

            Assert.Same(sword, Assert.Single(_inventory.Items));
        }

        [Fact]
        public void ItemsAreOrderedByNameAndFollowAddsAndRemoves()
        {
            Add(new TestItem("Sword"));
            Add(new TestItem("Bow"));
            Add(new TestItem("Arrow"));
            Assert.Equal(new[] { "Arrow", "Bow", "Sword" }, _inventory.Items.Select(x => x.ItemName));

            _inventory.RemoveItem("Bow");
            // Axe must appear between Arrow and Sword, so new items are placed in name order
            // instead of being added at the end.
            Add(new TestItem("Axe"));

            Assert.Equal(new[] { "Arrow", "Axe", "Sword" }, _inventory.Items.Select(x => x.ItemName));
        }

        [Fact]
        public void ItemTypeCountsGivesTheNumberOfItemsOfEachName()
        {
            Add(new TestItem("Arrow", true));
            Add(new TestItem("Sword"));
            Add(new TestItem("Arrow", true));

            // Two stackable Arrows are counted as 2 under one key, while each stays a separate
            // entry in Items.
            Assert.Equal(new Dictionary<string, int> { { "Arrow", 2 }, { "Sword", 1 } }, _inventory.ItemTypeCounts);
        }

        [Fact]
        public void StackableItemsAreStoredBesideEachOtherAndNonStackableDuplicatesAreNot()
        {
            var arrow = Add(new TestItem("Arrow", true));
            var secondArrow = Add(new TestItem("Arrow", true));
            var sword = Add(new TestItem("Sword"));
            var secondSword = Add(new TestItem("Sword"));

            // The second Sword is rejected: it is not stored, gets no OnItemAddedToInventory call
            // and raises no change event, so 4 adds give 3 changes.
            Assert.Equal(new IItem[] { arrow, secondArrow, sword }, _inventory.Items);
            Assert.Equal(0, secondSword.AddedCalls);
            Assert.Equal(3, _changes.Count);
        }

        [Fact]
        public void GetItemGivesTheFirstItemOfTheNameOrNull()
        {
            var arrow = Add(new TestItem("Arrow", true));
            Add(new TestItem("Arrow", true));

            // With two Arrows, the one added first is returned; a name that isn't held gives null,
            // not an exception.
            Assert.Same(arrow, _inventory.GetItem("Arrow"));
            Assert.Null(_inventory.GetItem("Bow"));
        }

        [Fact]
        public void GetItemsOfTypeGivesJustTheItemsOfThatType()
        {
            Add(new TestItem("Arrow"));
            var bow = Add(new TestWeapon("Bow"));

            // TestWeapon derives from TestItem, but the plain TestItem named Arrow is left out of
            // the result.
            Assert.Same(bow, Assert.Single(_inventory.GetItemsOfType<TestWeapon>()));
        }

        [Fact]
        public void RemoveItemByNameTakesTheFirstItemOfTheNameOrGivesNull()
        {
            var arrow = Add(new TestItem("Arrow", true));
            var secondArrow = Add(new TestItem("Arrow", true));

            // Of the two Arrows, the one added first is removed and returned.
            Assert.Same(arrow, _inventory.RemoveItem("Arrow"));
            Assert.Equal(1, arrow.RemovedCalls);
            Assert.Same(arrow, Assert.Single(_changes.Last().RemovedItems));
            Assert.Empty(_changes.Last().AddedItems);
            Assert.Same(secondArrow, Assert.Single(_inventory.Items));
            // Removing a name that isn't held returns null instead of throwing.
            Assert.Null(_inventory.RemoveItem("Bow"));
        }

        [Fact]
        public void RemoveItemByInstanceTakesThatVeryItem()
        {
            var arrow = Add(new TestItem("Arrow", true));
            var secondArrow = Add(new TestItem("Arrow", true));

            Assert.Same(secondArrow, _inventory.RemoveItem(secondArrow));
            // A new Arrow with the same name and flags is not found, so removal by instance goes
            // by reference.
            Assert.Null(_inventory.RemoveItem(new TestItem("Arrow", true)));
            Assert.Equal(1, secondArrow.RemovedCalls);
            Assert.Same(arrow, Assert.Single(_inventory.Items));
        }

        [Fact]
        public void RemoveAllItemsFromInventoryEmptiesItAndCallsEveryItem()
        {
            var arrow = Add(new TestItem("Arrow"));
            var sword = Add(new TestItem("Sword"));

            _inventory.RemoveAllItemsFromInventory();

            Assert.Empty(_inventory.Items);
            Assert.Equal(1, arrow.RemovedCalls);
            Assert.Equal(1, sword.RemovedCalls);
        }

        [Fact]
        public void RemovingWithoutTheCallbackFlagDoesNotCallTheItems()
        {
            var arrow = Add(new TestItem("Arrow"));
            var bow = Add(new TestItem("Bow"));
            var sword = Add(new TestItem("Sword"));

            // With false as the second argument, all three ways of removing skip
            // OnItemRemovedFromInventory.
            _inventory.RemoveItem("Arrow", false);
            _inventory.RemoveItem(bow, false);
            _inventory.RemoveAllItemsFromInventory(false);

            Assert.Empty(_inventory.Items);
            Assert.Equal(0, arrow.RemovedCalls + bow.RemovedCalls + sword.RemovedCalls);
        }

        [Fact]
        public void UseItemByNameUsesItAndRemovesItOnlyWhenConsumable()
        {
            var potion = Add(new TestItem("Potion", false, true));
            var sword = Add(new TestItem("Sword"));
            var args = new UsageArgs();

            _inventory.UseItem("Potion", args);
            _inventory.UseItem("Sword", args);

            Assert.Same(args, potion.UsedWith);
            // The consumable Potion is removed after use, while the Sword stays.
            Assert.Equal(1, potion.RemovedCalls);
            Assert.Same(args, sword.UsedWith);
            Assert.Same(sword, Assert.Single(_inventory.Items));
        }

        [Fact]
        public void UseItemByInstanceUsesThatItemAndRemovesItOnlyWhenConsumable()
        {
            var potion = Add(new TestItem("Potion", true, true));
            var secondPotion = Add(new TestItem("Potion", true, true));
            var sword = Add(new TestItem("Sword"));
            var args = new UsageArgs();

            // Using the second of two stackable Potions removes that instance and leaves the first
            // one unused.
            _inventory.UseItem(secondPotion, args);
            _inventory.UseItem(sword, args);

            Assert.Same(args, secondPotion.UsedWith);
            Assert.Null(potion.UsedWith);
            Assert.Same(args, sword.UsedWith);
            Assert.Equal(new IItem[] { potion, sword }, _inventory.Items);
        }

        [Fact]
        public void UseItemOfWhatIsNotHeldThrows()
        {
            Add(new TestItem("Sword"));
            var otherSword = new TestItem("Sword");

            Assert.Throws<ItemNotContainedInInventoryException>(() => _inventory.UseItem("Bow", new UsageArgs()));
            Assert.Throws<ItemNotContainedInInventoryException>(() => _inventory.UseItem(otherSword, new UsageArgs()));
            // The throw happens before the item is used, so its UseItem is never reached.
            Assert.Null(otherSword.UsedWith);
        }

        [Fact]
        public void BusCallsTheListenersOfTheBroadcastNameInTheirOrder()
        {
            var heard = new List<string>();
            // T is System.EventArgs, so the bus's cast of EventArgs.Empty always succeeds; the
            // "Pong" listener must not run for a "Ping" broadcast.
            _communication.SubscribeToEvent("Ping", new Bus.EventListener<System.EventArgs>(e => heard.Add("first")));
            _communication.SubscribeToEvent("Pong", new Bus.EventListener<System.EventArgs>(e => heard.Add("other")));
            _communication.SubscribeToEvent("Ping", new Bus.EventListener<System.EventArgs>(e => heard.Add("second")));

            _communication.BroadcastEvent("Ping", System.EventArgs.Empty);

            Assert.Equal(new[] { "first", "second" }, heard);
        }
    }
}
