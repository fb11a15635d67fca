namespace MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao
{
    /// <summary>
    /// No export declaration.
    /// </summary>
    public class DeclaracaoExportacaoDtoNull : DeclaracaoExportacaoDto
    {
    }
}
