/*
 * Names four export types, values 1 to 4.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    /// <summary>
    /// Zero, the default, names no member.
    /// </summary>
    public enum TipoDeExportacao
    {
        ExportacaoDireta = 1,
        ExportacaoIndireta = 2,
        ExportacaoDiretaRegimeSimplificado = 3,
        ExportacaoIndiretaRegimeSimplificado = 4
    }
}
