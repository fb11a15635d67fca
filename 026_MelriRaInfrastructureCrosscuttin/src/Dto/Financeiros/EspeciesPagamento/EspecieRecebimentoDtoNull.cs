namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento
{
    /// <summary>
    /// No kind of receipt.
    /// </summary>
    public class EspecieRecebimentoDtoNull : EspecieRecebimentoDto
    {
    }
}
