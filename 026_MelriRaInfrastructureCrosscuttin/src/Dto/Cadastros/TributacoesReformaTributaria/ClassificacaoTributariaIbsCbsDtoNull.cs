namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// No classification.
    /// </summary>
    public class ClassificacaoTributariaIbsCbsDtoNull : ClassificacaoTributariaIbsCbsDto
    {
    }
}
