namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Situation of a freight document (CTRC/CT-e), in the order of the fiscal files' document
    /// situation codes.
    /// </summary>
    public enum SituacaoCtrc
    {
        Normal = 0,
        RegularExtemporaneo = 1,
        Cancelado = 2,
        CanceladoExtemporaneo = 3,
        Denegado = 4,
        Inutilizado = 5,
        Complementar = 6,
        ComplementarExtemporaneo = 7,
        RegimeEspecial = 8,
        Transmitido = 9
    }
}
