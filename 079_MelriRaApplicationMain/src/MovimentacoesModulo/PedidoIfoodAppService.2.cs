/*
 * Handles operator actions on stored iFood orders and the iFood menu remapping for one company.
 * Most order actions follow one path: load the order by its parsed reference, post the matching
 * request to the company's iFood API, record the change on the stored order, save it, and push the
 * updated projection to listeners. Remapping builds a DTO from the iFood menu and the company's
 * delivery-enabled menus and quick menus. Applying a remapping stores a history record only when
 * changes were made.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Cleaners;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.VendasAgg;
using MelriRa.Domain.Main.Services.DfeSer.NfceSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;

using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Net.Async;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
		/// <summary>
		/// Closes the order locally only, with no iFood call. An unknown reference returns quietly.
		/// </summary>
		public async Task Finalizar(IUsuarioIdentity usuarioIdentity, string id)
		{
			var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());
            if (pedido.IsNull())
                return;

			pedido.Finalizar(usuarioIdentity.NomeUsuario);

			// The save comes before the notification, so listeners receive the persisted state.
			await this._pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
			NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
		}

		public async Task SolicitarEntregador(IUsuarioIdentity usuarioIdentity, string id)
		{
            var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());

            // The iFood request is posted before any local change. If the post throws, nothing is
            // saved or notified.
            await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderRequestDriver, Order>(CreateOrderRequestDriver.Criar().ComId(pedido.Pedido.id));

			pedido.SolicitarEntregador(usuarioIdentity.NomeUsuario);
			
            // A save that fails with exactly the concurrency message is retried once. Any other
            // exception is caught without a rethrow, and the method still notifies.
            try
            {
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            }
            catch (Exception ex)
            {
                if (ex.Message == "Objeto Atualizado por outra conexão")
                {
                    // The order is reloaded only to read its current version.
                    var pedidoRepetido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());
                    // The local changes, including the driver request, are kept. They are saved
                    // again over the newer version.
                    pedido.AtualizarVersao(pedidoRepetido.Versao);
                    await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                }
            }

			NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
		}

		public async Task CancelarEntregador(IUsuarioIdentity usuarioIdentity, string id)
		{
			var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());

			// Same order as the driver request: iFood first, then local state. But here no
			// concurrency retry wraps the save.
			await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderCancelRequestDriver, Order>(CreateOrderCancelRequestDriver.Criar().ComId(pedido.Pedido.id));

			pedido.CanceladoEntregador(usuarioIdentity.NomeUsuario);
			await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
			NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
		}

        public async Task<IEnumerable<CancelationReasons>> ObterOpcoesCancelamento(IUsuarioIdentity usuarioIdentity, string id)
        {
            var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());

            // Cancellation reasons come straight from iFood and are passed through unchanged.
            // Nothing is stored locally.
            var response = await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().GetAsync<GetOrderCancelationReasonsRequest, List<CancelationReasons>>(GetOrderCancelationReasonsRequest.Criar().ComId(pedido.Pedido.id));

            return response;
        }

        public async Task SolicitarCancelamento(IUsuarioIdentity usuarioIdentity, string id, string motivo, int codigoCancelamento)
		{
			var pedido = _pedidoIfoodRepositoryRead.GetById(id.TryParseReferencia());

            // An unknown reference does nothing; no iFood call is made.
            if (pedido.IsNotNull())
            {
                // The numeric cancellation code is sent as text, so 501 becomes "501".
                await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderCancelRequest, Order>(CreateOrderCancelRequest.Criar().ComId(pedido.Pedido.id).ComReason(motivo).ComCancellationCode(codigoCancelamento.ToString()));

                // The local record keeps only the user name and the reason, not the code.
                pedido.SetarSolicitacaoCancelamento(SolicitacaoCancelamento.Criar().ComNomeUsuario(usuarioIdentity.NomeUsuario).ComMotivo(motivo));
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
		}

		public async Task AceitarCancelamentoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia)
		{
			var pedido = this._pedidoIfoodRepositoryRead.GetById(pedidoReferencia.TryParseReferencia());
            // Only posts the acceptance to iFood. The stored order is not changed, saved or
            // notified here.
            await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderAcceptACancellationRequest, Order>(CreateOrderAcceptACancellationRequest.Criar().ComId(pedido.Pedido.id));
		}

		public async Task NegarCancelamentoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia)
		{
			var pedido = _pedidoIfoodRepositoryRead.GetById(pedidoReferencia.TryParseReferencia());
            // Like the acceptance, only the iFood post happens. The stored order is left as it is.
            await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<CreateOrderDenyACancellationRequest, Order>(CreateOrderDenyACancellationRequest.Criar().ComId(pedido.Pedido.id));
		}

		public async Task AceitarAlteracaoEnderecoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia, Address endereco)
		{
            var pedido = _pedidoIfoodRepositoryRead.GetById(pedidoReferencia.TryParseReferencia());
			if (pedido.IsNotNull())
            {
                await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<AcceptDeliveryAddressChangeRequest, Order>(AcceptDeliveryAddressChangeRequest.Criar().ComId(pedido.Pedido.id));

                // The stored address is replaced with the one given by the caller, and only after
                // iFood accepted the change.
                pedido.Pedido.delivery.deliveryAddress = endereco;
                pedido.AlteracaoEnderecoAceita(usuarioIdentity.NomeUsuario);

                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);

                NotificarAtualizacaoPedidoIfood(usuarioIdentity.IdEmpresa, PedidoIfoodProjection.ProjectedAsDto(pedido));
            }
		}

		public async Task NegarAlteracaoEnderecoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia)
		{
			var pedido = _pedidoIfoodRepositoryRead.GetById(pedidoReferencia.TryParseReferencia());
			if (pedido.IsNotNull())
            {
                await _ifoodService.GetApiService(usuarioIdentity.IdEmpresa).GetApi().PostAsync<DenyDeliveryAddressChangeRequest, Order>(DenyDeliveryAddressChangeRequest.Criar().ComId(pedido.Pedido.id));
                
                // The denial is saved, but unlike the acceptance no notification is sent.
                pedido.AlteracaoEnderecoNegada(usuarioIdentity.NomeUsuario);
                await _pedidoIfoodRepositoryWrite.UpdateAsync(pedido);
            }
		}

        public async Task<RemapeamentoIfoodDto> ObterRemapeamento(IUsuarioIdentity usuarioIdentity)
        {
            // Each company gets its own remapping service. Its MerchantId is used later to look up
            // the last remapping.
            var remapeamentoIfood = this._ifoodService.GetRemapeamento(usuarioIdentity.IdEmpresa);

            var cardapioIfood = await remapeamentoIfood.ObterCardapio();
            
            // Only active menus of the company that are flagged for online delivery take part. The
            // quick menus on the next line use the same filter.
            var cardapios = _cardapioRepositoryRead.Find(EntityEmpresaSpecification<Cardapio>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)).Where(cardapio => cardapio.MostrarDeliveryOnline).ToList();
            var menus = _menuRapidoRepositoryRead.Find(EntityEmpresaSpecification<MenuRapido>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)).Where(menu => menu.MostrarDeliveryOnline).ToList();
            // Observations and predefinitions are loaded with All and are not filtered by company.
            var observacoes = _observacaoRestauranteRepositoryRead.Find(EntityBaseSpecification<ObservacaoRestaurante>.All());
            var predefinicoes = this._predefinicaoMenuRapidoRepositoryRead.Find(EntityBaseSpecification<PredefinicaoMenuRapido>.All());
            // Builds a price map for the products referenced by those menus. Products without a
            // price are skipped. Entries are grouped by the Id string, so duplicates keep the
            // first one's current sale price; two entries with one Id give one key.
            var produtos = this._produtoServicoEmpresaRepositoryRead.AggregateInSync(RemapeamentoIfoodMontador.ProdutosReferenciados(cardapios, menus))
                .Where(produto => produto.Preco.IsNotNull()).GroupBy(produto => produto.Id.ToStringEmptyWhenDefault()).ToDictionary(x => x.Key, x => x.First().Preco.PrecoVendaVigente);

            var montador = RemapeamentoIfoodMontador.Montar(cardapioIfood, cardapios, menus, observacoes, predefinicoes, produtos);

            // Looks up the most recent history for this company and merchant. When there is none,
            // the summary stays unset.
            var ultimoRemapeamento = ObterUltimoRemapeamento(usuarioIdentity.IdEmpresa, remapeamentoIfood.MerchantId);
            if (ultimoRemapeamento.IsNotNull())
            {
                // The summary is day/month/year hour:minute, the number of changes (0 when the
                // list is null), and the user name, joined by " · ".
                montador.UltimoRemapeamento = $"{ultimoRemapeamento.DataHora:dd/MM/yyyy HH:mm} · {ultimoRemapeamento.Alteracoes.ToListEmptyWhenNull().Count} alterações · {ultimoRemapeamento.Usuario}";
            }

            return montador;
        }

        public async Task<ResultadoRemapeamentoIfoodDto> AplicarRemapeamento(IUsuarioIdentity usuarioIdentity, RemapeamentoIfoodDto remapeamento)
        {
            var serviceRemapeamento = this._ifoodService.GetRemapeamento(usuarioIdentity.IdEmpresa);

            // The history is created empty before applying. Aplicar fills its changes while it
            // runs.
            var historico = new IfoodRemapeamento(usuarioIdentity.IdEmpresa.TryParseReferencia(), serviceRemapeamento.MerchantId, usuarioIdentity.NomeUsuario);
            var resultado = await serviceRemapeamento.Aplicar(remapeamento, historico);

            // The history is stored only when at least one change was recorded. The result is
            // returned either way.
            if (historico.Alteracoes.Any())
            {
                await this._ifoodRemapeamentoRepositoryWrite.AddAsync(historico);
            }
            
            return resultado;
        }
    }
}
