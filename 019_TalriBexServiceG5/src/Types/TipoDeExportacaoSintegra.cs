/*
 * Four export kinds numbered 1 to 4; 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeExportacaoSintegra
    {
        ExportacaoDireta = 1,
        ExportacaoIndireta,
        ExportacaoDiretaRegimeSimplificado,
        ExportacaoIndiretaRegimeSimplificado
    }
}
