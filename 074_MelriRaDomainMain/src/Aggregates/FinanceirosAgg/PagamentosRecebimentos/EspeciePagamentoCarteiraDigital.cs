/*
 * Digital wallet payment kind that holds the wallet type, the network, the authorization code, an
 * end-to-end id, a Shipay payment id and the administrator Pessoa. All of these have protected
 * setters, and only Tipo feeds the report labels.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public partial class EspeciePagamentoCarteiraDigital : EspeciePagamento, IEspecieAdministradoraCartao
    {
        #region Virtual attributes

        public virtual string Tipo { get; protected set; }
        public virtual string Rede { get; protected set; }
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }
        public virtual CadastrosAgg.Pessoas.Pessoa Pessoa { get; protected set; }
        public virtual string EndToEndId { get; protected set; }

        /// <summary>
        /// Identificação do pagamento no Shipay
        /// </summary>
        public virtual string IdPagamentoShipay { get; protected set; }

        public virtual string DescricaoRelatorio
        {
            get
            {
                // string.Format renders a null Tipo as empty, giving "Carteira digital ()".
                return string.Format("Carteira digital ({0})", this.Tipo);
            }
        }

        public virtual string TipoRelatorio
        {
            get
            {
                return "Carteira digital";
            }
        }

        #endregion
    }
}
