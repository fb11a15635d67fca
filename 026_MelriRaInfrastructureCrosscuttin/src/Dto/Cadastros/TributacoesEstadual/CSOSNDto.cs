namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// An ICMS tax situation code of the simplified regime (CSOSN).
    /// </summary>
    public class CSOSNDto : SituacaoTributariaDto
    {
    }
}
