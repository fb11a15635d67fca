/*
 * Search option that loads detailed orders page by page from the Shopee API service and keeps the
 * last page it received. A fresh search starts over from the first page. ObterProximaPaginaAsync
 * then follows on from the stored page until the service reports that no more orders are left.
 * Limpar drops the stored page, so paging cannot resume after a clear.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Options;
    using Order = MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos.Order;

    public class OpcaoPedidoShopee : OpcaoDados<IEnumerable<Order>>
    {
        /// <summary>
        /// The cursor for paging; null means no search has completed since the last reset.
        /// </summary>
        private PaginaPedidos _ultimaPagina = null;

        public OpcaoPedidoShopee(string descricao, string opcao)
        {
            Descricao = descricao;
            Opcao = opcao;
        }

        public override string Descricao { get; }

        public string Opcao { get; }

        /// <summary>
        /// False both before any search and after the last page.
        /// </summary>
        public bool PossuiMaisPedidos => _ultimaPagina != null && _ultimaPagina.PossuiMais;

        protected override async Task<object> ExecutarPesquisa()
        {
            // Cleared before the await so that PossuiMaisPedidos reads false while the request is
            // pending or if it throws.
            _ultimaPagina = null;
            _ultimaPagina = await DadosSistema.GetShopeeApiService().ObterPedidosDetalhadosAsync();
            return _ultimaPagina.Pedidos;
        }

        public async Task<IEnumerable<Order>> ObterProximaPaginaAsync()
        {
            if (!PossuiMaisPedidos)
            {
                // Without a stored page that has more orders, this returns an empty sequence
                // instead of calling the service.
                return Enumerable.Empty<Order>();
            }

            // The previous page is passed so the service can continue after it; the result
            // replaces the cursor.
            _ultimaPagina = await DadosSistema.GetShopeeApiService().ObterPedidosDetalhadosAsync(_ultimaPagina);
            return _ultimaPagina.Pedidos;
        }

        public override void Limpar()
        {
            _ultimaPagina = null;
            base.Limpar();
        }
    }
}
