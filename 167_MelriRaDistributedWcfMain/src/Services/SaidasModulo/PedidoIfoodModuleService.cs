/*
 * Publishes the iFood order workflow as a WCF service: opening and closing the store, per-order
 * status steps, courier requests, cancellations, address changes, search, a period report and menu
 * remapping. Every method declares a PedidosIfood right through Permissao and hands its arguments,
 * plus the injected user identity, to the iFood application service, returning whatever that
 * service yields. Most calls await the service's task. The period report and the two remapping
 * summaries are synchronous service calls pushed onto a thread-pool thread with
 * Task.Factory.StartNew, while the other remapping calls return the service's task directly.
 * Nothing here enforces an order among Confirmar, Preparar, Despachar and Finalizar.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    [ApplicationErrorHandler]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [Protected]
    public class PedidoIfoodModuleService : IPedidoIfoodModuleService
    {
        private readonly IPedidoIfoodAppService _pedidoIfoodAppService;
        /// <summary>
        /// Passed on every call so the application service can act for the requesting user; most
        /// methods give it as the first argument.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PedidoIfoodModuleService(IPedidoIfoodAppService pedidoIfoodAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pedidoIfoodAppService = pedidoIfoodAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Opening and closing the store need the Editar right, while the order-level actions below
        /// need only Acessar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Editar)]
        public async Task AbrirRestaurante()
        {
            await _pedidoIfoodAppService.AbrirRestaurante(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task<bool> SincronizarStatusLoja()
        {
            return await _pedidoIfoodAppService.SincronizarStatusLoja(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Editar)]
        public async Task FecharRestaurante()
        {
            await _pedidoIfoodAppService.FecharRestaurante(_usuarioIdentity);
        }

        /// <summary>
        /// The order actions from here on take the iFood order id as a string and pass the identity
        /// before it; a null or empty id is not checked here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task Confirmar(string id)
        {
            await _pedidoIfoodAppService.Confirmar(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task Preparar(string id)
        {
            await _pedidoIfoodAppService.Preparar(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task Despachar(string id)
        {
            await _pedidoIfoodAppService.Despachar(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task Finalizar(string id)
        {
            await _pedidoIfoodAppService.Finalizar(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task SolicitarEntregador(string id)
        {
            await _pedidoIfoodAppService.SolicitarEntregador(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task CancelarEntregador(string id)
        {
            await _pedidoIfoodAppService.CancelarEntregador(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task<IEnumerable<CancelationReasons>> ObterOpcoesCancelamento(string id)
        {
            return await _pedidoIfoodAppService.ObterOpcoesCancelamento(_usuarioIdentity, id);
        }

        /// <summary>
        /// The reason text and numeric cancellation code are forwarded untouched, in that order
        /// after the id, and no range check is made on the code.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task SolicitarCancelamento(string id, string motivo, int codigoCancelamento)
        {
            await _pedidoIfoodAppService.SolicitarCancelamento(_usuarioIdentity, id, motivo, codigoCancelamento);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task DisponibilizarRetirada(string id)
        {
            await _pedidoIfoodAppService.DisponibilizarRetirada(_usuarioIdentity, id);
        }

        /// <summary>
        /// The defaults ask for page 1 with 30 entries, and both values are short, so nothing above
        /// 32767 can be sent. The filter, free-text term, page and size go straight through after
        /// the identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task<PaginaEntityDto> Pesquisar(
                 FiltroSituacaoPedidoIfood filtroSituacaoPedidoIfood,
                 string informacao,
                 short pagina = 1, short tamanho = 30)
        {
            return await _pedidoIfoodAppService.Pesquisar(_usuarioIdentity, filtroSituacaoPedidoIfood, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Here the identity goes last, after the order id and the print flag, unlike in the order
        /// actions above.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task<IEnumerable<ItemPedidoRestauranteDto>> ObterItensPedidoRestaurante(string idPedidoIfood, bool restauranteImprimirAmbienteProducaoPainelPedido)
        {
            return await _pedidoIfoodAppService
            .ObterItensPedidoRestaurante(idPedidoIfood, restauranteImprimirAmbienteProducaoPainelPedido, _usuarioIdentity);
        }

        /// <summary>
        /// Accepting and denying a consumer's cancellation are separate calls with the same id-only
        /// signature.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task AceitarCancelamentoFeitoPeloConsumidor(string id)
        {
            await _pedidoIfoodAppService.AceitarCancelamentoFeitoPeloConsumidor(_usuarioIdentity, id);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task NegarCancelamentoFeitoPeloConsumidor(string id)
        {
            await _pedidoIfoodAppService.NegarCancelamentoFeitoPeloConsumidor(_usuarioIdentity, id);
        }

        /// <summary>
        /// Only accepting an address change carries the new Address; the matching denial needs just
        /// the id.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task AceitarAlteracaoEnderecoFeitoPeloConsumidor(string id, Address endereco)
        {
            await _pedidoIfoodAppService.AceitarAlteracaoEnderecoFeitoPeloConsumidor(_usuarioIdentity, id, endereco);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Acessar)]
        public async Task NegarAlteracaoEnderecoFeitoPeloConsumidor(string id)
        {
            await _pedidoIfoodAppService.NegarAlteracaoEnderecoFeitoPeloConsumidor(_usuarioIdentity, id);
        }

        /// <summary>
        /// This needs Visualizar. The service method runs synchronously, so StartNew moves it to a
        /// thread-pool thread and returns its task; the identity is the last argument here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.Visualizar)]
        public Task<DocumentosAuxiliaresPorPeriodoDto> PedidoIfoodPorPeriodo(SituacaoPedidoIfood situacaoPedidoIfood, System.DateTime dataInicial, System.DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _pedidoIfoodAppService.PedidoIfoodPorPeriodo(situacaoPedidoIfood, dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// The remapping calls need EditarAdmin and return the service's task directly, without an
        /// await of their own.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.EditarAdmin)]
        public Task<RemapeamentoIfoodDto> ObterRemapeamento()
        {
            return _pedidoIfoodAppService.ObterRemapeamento(_usuarioIdentity);
        }

        /// <summary>
        /// Applies the given remapping and returns the result type it shares with
        /// DesfazerRemapeamento.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.EditarAdmin)]
        public Task<ResultadoRemapeamentoIfoodDto> AplicarRemapeamento(RemapeamentoIfoodDto remapeamento)
        {
            return _pedidoIfoodAppService.AplicarRemapeamento(_usuarioIdentity, remapeamento);
        }

        /// <summary>
        /// This takes no argument besides the identity, so the application service alone decides
        /// what gets undone.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.EditarAdmin)]
        public Task<ResultadoRemapeamentoIfoodDto> DesfazerRemapeamento()
        {
            return _pedidoIfoodAppService.DesfazerRemapeamento(_usuarioIdentity);
        }

        /// <summary>
        /// Like the period report, these summary lookups are synchronous service calls wrapped in
        /// StartNew. The menu flag and item code are passed along with the destination code.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.EditarAdmin)]
        public Task<ResumoRemapeamentoIfoodDto> ObterResumoItemRemapeamento(string codigoDestino, bool menu, string codigoItem)
        {
            return Task.Factory.StartNew(() => _pedidoIfoodAppService.ObterResumoItemRemapeamento(_usuarioIdentity, codigoDestino, menu, codigoItem));
        }

        /// <summary>
        /// Summarises a complement by its code and its TipoComplementoIfood kind.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modules.PedidosIfood, Direito = Conquest.EditarAdmin)]
        public Task<ResumoRemapeamentoIfoodDto> ObterResumoComplementoRemapeamento(string codigo, TipoComplementoIfood tipo)
        {
            return Task.Factory.StartNew(() => _pedidoIfoodAppService.ObterResumoComplementoRemapeamento(_usuarioIdentity, codigo, tipo));
        }
    }
}
