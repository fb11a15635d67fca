/*
 * Applies freight mode, insurance total and a note to a movement conversion.
 * SetarDocumentoAuxiliar parses the freight mode string, then adjusts it from the items' freight.
 * It rounds the insurance to two decimals with decimal.Round's default midpoint rule, to even, so
 * 10.125 becomes 10.12.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using System.Linq;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public abstract class DocumentoAuxiliarConversao : MovimentacaoConversao
    {
        public void SetarDocumentoAuxiliar(string modalidadeFrete, decimal totalSeguro, string observacao)
        {
            SetarModalidadeFrete(modalidadeFrete);

            TotalSeguro = decimal.Round(totalSeguro, 2);

            Observacao = observacao;
        }

        private void SetarModalidadeFrete(string modalidadeFrete)
        {
            ModalidadeFrete = modalidadeFrete.StringToEnum<TipoModalidadeFrete>();

            // A parsed SemFrete is overridden when the freight of the ItemDocumento items sums
            // above zero; other item types are ignored. For example, freights of 5 and 0 sum to 5,
            // so the mode becomes PorContaEmitente.
            if (ModalidadeFrete == TipoModalidadeFrete.SemFrete
                    && Itens.OfType<ItemDocumento>().Sum(i => i.Frete) > 0)
            {
                ModalidadeFrete = TipoModalidadeFrete.PorContaEmitente;
            }
        }

        public TipoModalidadeFrete ModalidadeFrete { get; private set; }
        public decimal TotalSeguro { get; private set; }
        public string Observacao { get; private set; }
    }
}
