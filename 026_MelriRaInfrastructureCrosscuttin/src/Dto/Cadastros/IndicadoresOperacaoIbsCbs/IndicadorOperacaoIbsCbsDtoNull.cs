namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs
{
    /// <summary>
    /// No operation indicator.
    /// </summary>
    public class IndicadorOperacaoIbsCbsDtoNull : IndicadorOperacaoIbsCbsDto
    {
    }
}
