/*
 * Digital-wallet payment type carrying one wallet transaction. The transaction starts as
 * TransacaoCarteiraDigitalDtoNull, so it reads as non-null until a real transaction is assigned,
 * though the setter accepts null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class EspeciePagamentoCarteiraDigitalDto : EspeciePagamentoDto
    {
        TransacaoCarteiraDigitalDto _transacaoCarteiraDigital = new TransacaoCarteiraDigitalDtoNull();

        public TransacaoCarteiraDigitalDto TransacaoCarteiraDigital
        {
            get { return _transacaoCarteiraDigital; }
            set { _transacaoCarteiraDigital = value; }
        }
    }
}
