namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Situation of a document in the accounting system's import file, written as its code; the
    /// codes follow the fiscal document situations: regular, late, cancelled, cancelled late,
    /// denied, voided, complementary, complementary late, other.
    /// </summary>
    public enum SituacaoDocumentoPhSoftware
    {
        Autorizado = 0,
        AutorizadoExtemporaneo = 1,
        Cancelado = 2,
        CanceladoExtemporaneo = 3,
        Denegado = 4,
        Inutilizado = 5,
        AutorizadoComplementar = 6,
        AutorizadoExtemporaneoComplementar = 7,
        Outros = 8
    }
}
