namespace MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes
{
    /// <summary>
    /// No indicator.
    /// </summary>
    public class IndicadorLocalOperacaoDtoNull : IndicadorLocalOperacaoDto
    {
    }
}
