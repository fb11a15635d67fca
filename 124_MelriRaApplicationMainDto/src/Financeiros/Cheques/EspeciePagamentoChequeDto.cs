/*
 * Payment kind for cheques. Its Cheque starts as a ChequeDtoNull, not null.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Cheques
{
    public class EspeciePagamentoChequeDto : Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto
    {
        public ChequeDto Cheque { get; set; } = new ChequeDtoNull();
    }
}
