namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of a CT-e (tpCTe), written as its code: normal, complement of values, cancellation of
    /// values, substitute.
    /// </summary>
    public enum TipoCte
    {
        Normal = 0,
        Complemento = 1,
        Complementar = Complemento,
        Anulacao = 2,
        Substituto = 3,

        /// <summary>
        /// A document of another model, which has no CT-e kind.
        /// </summary>
        Outros = 9
    }
}
