/*
 * Classifies a payment amount by the text of its payment method. The constructor stores the amount
 * and treats null or empty text as cash. Any other text is lowercased and run through the text
 * helpers, and then SetarPagamento matches keywords in it to pick the payment kind.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class EspeciePagamento
    {
        public EspeciePagamento(decimal valor, string formaPagamento)
        {
            Valor = valor;

            if (formaPagamento.IsNullOrEmpty())
            {
                TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
                return;
            }

            // Lowercasing first makes the keyword checks in SetarPagamento case-insensitive, since
            // they compare against lowercase literals.
            SetarPagamento(formaPagamento.ToLower().RemoverAcentos().RemoverCaracteresInvalidos().RetirarCaracterEspecial());
        }

        private void SetarPagamento(string tipoEspeciePagamento)
        {
            // The checks run in a fixed order and the first substring match wins, so text
            // containing both "vale" and "cartao" becomes Vale, and "pagamento a prazo" becomes
            // Prazo. Text with no keyword falls through to Dinheiro.
            if (tipoEspeciePagamento.Contains("vale"))
            {
                TipoEspeciePagamento = TipoEspeciePagamento.Vale;
                return;
            }

            if (tipoEspeciePagamento.Contains("cheque"))
            {
                TipoEspeciePagamento = TipoEspeciePagamento.Cheque;
                return;
            }

            if (tipoEspeciePagamento.Contains("prazo"))
            {
                TipoEspeciePagamento = TipoEspeciePagamento.Prazo;
                return;
            }

            if (tipoEspeciePagamento.Contains("cartao"))
            {
                TipoEspeciePagamento = TipoEspeciePagamento.Cartao;
                return;
            }

            TipoEspeciePagamento = TipoEspeciePagamento.Dinheiro;
        }

        public decimal Valor { get; }

        public TipoEspeciePagamento TipoEspeciePagamento { get; private set; }
    }
}
