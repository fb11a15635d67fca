namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// No incentivized-area group.
    /// </summary>
    public class GrupoOperacoesAreasIncentivadasDtoNull : GrupoOperacoesAreasIncentivadasDto
    {
    }
}
