namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of CT-e a search lists.
    /// </summary>
    public enum TipoCTePesquisa
    {
        TipoCTe = 0,
        Completo = 1,
        Normal = 2
    }
}
