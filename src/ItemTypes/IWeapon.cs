/*
 * Weapon contract on top of IItem, adding ammo counts, a settable firing mode with a cycling
 * method, recoil and selection.
 */
namespace Inventory.ItemTypes
{
    public interface IWeapon : IItem
    {
        int Ammo { get; }
        ZeroTypes.Enums.WeaponFireingMode Mode { get; set; }
        float Recoil { get; }
        bool RequiresAmmo { get; }
        void AddAmmo(int amount);
        void CycleFireingMode();
        void RemoveAmmo(int amount);
        void SelectWeapon();
    }
}
