namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento
{
    /// <summary>
    /// No payment kind.
    /// </summary>
    public class EspeciePagamentoDtoNull : EspeciePagamentoDto
    {
    }
}
