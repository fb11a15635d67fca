namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Freight mode of a movement, numbered as TipoModalidadeFrete, which it is converted into.
    /// </summary>
    public enum ModalidadeFrete
    {
        SemFrete = 9
    }
}
