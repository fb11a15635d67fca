namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Input mask of a custom field; the numbers go on to TipoMascara.
    /// </summary>
    public enum Mascara
    {
        Decimal
    }
}
