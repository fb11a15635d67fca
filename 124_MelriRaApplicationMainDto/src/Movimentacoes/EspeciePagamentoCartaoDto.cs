/*
 * Card payment type that adds a Cartao, which starts as CartaoDtoNull so it is non-null until a
 * real card is assigned.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class EspeciePagamentoCartaoDto : EspeciePagamentoDto
    {
        CartaoDto _cartao = new CartaoDtoNull();

        public CartaoDto Cartao
        {
            get { return _cartao; }
            set { _cartao = value; }
        }
    }
}
