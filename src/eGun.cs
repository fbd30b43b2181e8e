namespace A
{
    /// <summary>
    /// Player guns from weakest to strongest; the value is the index in cGun.Guns.
    /// </summary>
    public enum eGun
    {
        Single, Double, Triple, Quadra, Plasma, SuperPlasma, Slave, Shuriken, Electric, Energy
    }
}
