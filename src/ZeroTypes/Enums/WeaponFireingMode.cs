namespace ZeroTypes.Enums
{
    /// <summary>
    /// The firing modes a weapon can cycle through.
    /// </summary>
    public enum WeaponFireingMode
    {
        Single,
        Burst,
        Automatic
    }
}
