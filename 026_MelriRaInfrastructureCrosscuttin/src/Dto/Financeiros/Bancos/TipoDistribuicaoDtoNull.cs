namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No distribution kind.
    /// </summary>
    public class TipoDistribuicaoDtoNull : TipoDistribuicaoDto
    {
    }
}
