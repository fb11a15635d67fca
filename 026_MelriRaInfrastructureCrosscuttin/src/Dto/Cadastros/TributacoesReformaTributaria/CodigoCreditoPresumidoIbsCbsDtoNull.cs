namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// No presumed credit code.
    /// </summary>
    public class CodigoCreditoPresumidoIbsCbsDtoNull : CodigoCreditoPresumidoIbsCbsDto
    {
    }
}
