/*
 * Exposes restaurant operations (tables and accounts, reservations, credits, reports, order panel)
 * as a WCF service by forwarding every call to IRestauranteAppService. Each method adds data taken
 * from the injected IUsuarioIdentity, most often IdEmpresa and sometimes NomeUsuario or the whole
 * identity object, then returns the application service's result unchanged. The two injected
 * dependencies are the only state, and they are set once in the constructor. Some operations also
 * carry a Permissao demand.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// With InstanceContextMode.PerCall, WCF creates a new instance for each call, so the injected
    /// fields are never shared between requests. Under ConcurrencyMode.Multiple, concurrent
    /// requests are not serialized by WCF.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RestauranteModuleService : IRestauranteModuleService
    {
        /// <summary>
        /// Every method in the class delegates to this dependency; the class holds no logic of its
        /// own.
        /// </summary>
        private readonly IRestauranteAppService _restauranteAppService;
        /// <summary>
        /// Source of the company id and user name added to outgoing calls, so the company or user
        /// is never taken from the client's message.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RestauranteModuleService(IRestauranteAppService restauranteAppService, IUsuarioIdentity usuarioIdentity)
        {
            _usuarioIdentity = usuarioIdentity;
            _restauranteAppService = restauranteAppService;
        }

        /// <summary>
        /// Forwards the items and the printing flag together with the current company id and user
        /// name.
        /// </summary>
        public async Task Salvar(IEnumerable<ItemMesaContaDto> itens, bool restauranteImprimirAmbienteProducaoPainelPedido)
        {
            await _restauranteAppService.Salvar(itens, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario, restauranteImprimirAmbienteProducaoPainelPedido);
        }

        public async Task SalvarReserva(ReservaMesaDto reserva)
        {
            await _restauranteAppService.SalvarReserva(reserva, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The table or account is looked up by its number within the current company. The same
        /// number under another company is not reachable from here.
        /// </summary>
        public async Task<MesaContaDto> Obter(long numero)
        {
            return await _restauranteAppService.Obter(numero, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaConta(long numero)
        {
            return await _restauranteAppService.ObterItensMesaConta(numero, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The caller's items, target account, all-items flag and table number are passed in order,
        /// followed by the company id and user name.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> TransferirItensMesaConta(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferindoTodosItens, int numeroMesa)
        {
            return await _restauranteAppService.TransferirItensMesaConta(itens, mesaContaDestino, transferindoTodosItens, numeroMesa, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// The mesaConta number and the cer, coo, ECF sequence and manufacture-number values pass
        /// through unchanged; the company id is appended last.
        /// </summary>
        public async Task<IEnumerable<string>> ObterRelatorioConferenciaMesaConta(long mesaConta, int cer, int coo, int numeroSequencialEcf, string numeroFabricacao)
        {
            return await _restauranteAppService.ObterRelatorioConferenciaMesaConta(mesaConta, cer, coo, numeroSequencialEcf, numeroFabricacao, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensTransferidos()
        {
            return await _restauranteAppService.ObterItensTransferidos(_usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<MesaContaAbertaDto>> ObterMesasContasAbertas()
        {
            return await _restauranteAppService.ObterMesasContasAbertas(_usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterResumoMesasContasAbertas()
        {
            return await _restauranteAppService.ObterResumoMesasContasAbertas(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// numeroMesasContas is a params array, so a caller that supplies no numbers gets an empty
        /// array. It is converted with ToListEmptyWhenNull and then passed first, with the company
        /// id placed before ccf and numeroFabricacaoEcf.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensParaDocumentoFiscal(long ccf, string numeroFabricacaoEcf, params long[] numeroMesasContas)
        {
            return await _restauranteAppService.ObterItensParaDocumentoFiscal(numeroMesasContas.ToListEmptyWhenNull(), _usuarioIdentity.IdEmpresa, ccf, numeroFabricacaoEcf, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Synchronous, unlike most methods here. It hands the whole identity object to the
        /// application service instead of a single field.
        /// </summary>
        public int ObterProximaSenha()
        {
            return _restauranteAppService.ObterProximaSenha(_usuarioIdentity);
        }

        public async Task<IEnumerable<ItemMapaMesaDto>> ObterItensMapaMesas()
        {
            return await _restauranteAppService.ObterItensMapaMesas(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Takes the same DTO type that SalvarReserva accepts, scoped by the current company id.
        /// </summary>
        public async Task ExcluirReserva(ReservaMesaDto reservaMesaDto)
        {
            await _restauranteAppService.ExcluirReserva(reservaMesaDto, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(long numeroMesaConta)
        {
            return await _restauranteAppService.ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(numeroMesaConta, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Modulo 50 / Direito 36 is the demand shared by every report method in this class that
        /// carries a Permissao attribute. The company id is inserted before
        /// mostrarSomentePedirMenu, not at the end.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public async Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodo(DateTime dataInicial, DateTime dataFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, bool mostrarSomentePedirMenu)
        {
            return await _restauranteAppService.ObterMesasPorPeriodo(dataInicial, dataFinal, garcomReferencia, numeroMesaConta, cardapioReferencia, _usuarioIdentity.IdEmpresa, mostrarSomentePedirMenu);
        }

        /// <summary>
        /// Filters are passed in the order received. The new comanda and table numbers travel with
        /// the search criteria, and the company id is appended last.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterPedidoFechadoPorDataMesaConta(DateTime dataInicial, DateTime dataFinal, long numeroMesaContaParaObterItens, long numeroNovaComanda, int numeroNovaMesa, string garcomReferencia)
        {
            return await _restauranteAppService.ObterPedidoFechadoPorDataMesaConta(dataInicial, dataFinal, numeroMesaContaParaObterItens,
                                                                                   numeroNovaComanda, numeroNovaMesa, garcomReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Same demand and argument pattern as ObterMesasPorPeriodo, with horaInicial and horaFinal
        /// inserted after the dates.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public async Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodoEHorario(DateTime dataInicial, DateTime dataFinal, DateTime horaInicial, DateTime horaFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, bool mostrarSomentePedirMenu)
        {
            return await _restauranteAppService.ObterMesasPorPeriodoEHorario(dataInicial, dataFinal, horaInicial, horaFinal, garcomReferencia, numeroMesaConta, cardapioReferencia, _usuarioIdentity.IdEmpresa, mostrarSomentePedirMenu);
        }

        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public async Task<IEnumerable<ItensMesaContaCanceladosRelatorioDto>> ObterInformacoesItensCancelados(DateTime dataInicial, DateTime dataFinal)
        {
            return await _restauranteAppService.ObterInformacoesItensCancelados(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Same permission demand as the other period reports; only the date range and company id
        /// are forwarded.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public async Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterMesasPorSituacao(DateTime dataInicial, DateTime dataFinal)
        {
            return await _restauranteAppService.ObterMesasPorSituacao(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 50, Direito = 36)]
        public async Task<IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto>> ObterTempoDePermanenciaEConsumo(DateTime dataInicial, DateTime dataFinal, string pessoaDocumento)
        {
            return await _restauranteAppService.ObterTempoDePermanenciaEConsumo(dataInicial, dataFinal, pessoaDocumento, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterUltimoPedido(long numeroNovaComanda, int numeroNovaMesa, string pessoaDocumento, string garcomReferencia)
        {
            return await _restauranteAppService.ObterUltimoPedido(numeroNovaComanda, numeroNovaMesa, pessoaDocumento, garcomReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Only the item references are forwarded. No company id or user name from the identity is
        /// added to this call.
        /// </summary>
        public async Task ReabrirItensMesasContas(IEnumerable<string> itensMesasContasReferencias)
        {
            await _restauranteAppService.ReabrirItensMesasContas(itensMesasContasReferencias);
        }

        /// <summary>
        /// The partial items go first, followed by the company id and user name.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> FecharItensMesasContas(IEnumerable<ItemMesaContaParcialDto> itensMesasContasParciais)
        {
            return await _restauranteAppService.FecharItensMesasContas(itensMesasContasParciais, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        public async Task SalvarMesaContaCredito(MesaContaCreditoDto mesaContaCreditoDto)
        {
            await _restauranteAppService.SalvarMesaContaCredito(mesaContaCreditoDto, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// setarComoUtilizados is forwarded as given, so the lookup can also mark the credits as
        /// used, depending on the flag.
        /// </summary>
        public async Task<IEnumerable<MesaContaCreditoDto>> ObterMesaContaCreditoNaoUtilizado(IEnumerable<long> numerosMesasContas, bool setarComoUtilizados)
        {
            return await _restauranteAppService.ObterMesaContaCreditoNaoUtilizado(numerosMesasContas, setarComoUtilizados, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<ItemEstornarMesaContaCreditoDto>> ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(long numeroMesaConta, DateTime dataInicial, DateTime dataFinal)
        {
            return await _restauranteAppService.ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(numeroMesaConta, dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Synchronous. It forwards the credit references together with the company id.
        /// </summary>
        public void ReabrirCreditosMesasContas(IEnumerable<string> referenciasMesaContaCredito)
        {
            _restauranteAppService.ReabrirCreditosMesasContas(referenciasMesaContaCredito, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Synchronous, and only the reference is forwarded, with no identity data.
        /// </summary>
        public void RemoverMesaContaCredito(string referencia)
        {
            _restauranteAppService.RemoverMesaContaCredito(referencia);
        }

        /// <summary>
        /// When nomeUsuarioAutorizouCancelamento is null, the current user's name is used instead.
        /// For example, null with NomeUsuario "caixa1" sends "caixa1". An empty string is not null,
        /// so it is passed through as is. The whole identity is also forwarded.
        /// </summary>
        public async Task SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(IEnumerable<string> itensMesasContasReferencias, string nomeUsuarioAutorizouCancelamento)
        {
            await _restauranteAppService.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(itensMesasContasReferencias, nomeUsuarioAutorizouCancelamento ?? _usuarioIdentity.NomeUsuario, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous. The order items are passed together with the whole identity object.
        /// </summary>
        public void GerarPedidoPainelPedidoRestaurante(IEnumerable<ItemPedidoRestauranteDto> itensPedido)
        {
            _restauranteAppService.GerarPedidoPainelPedidoRestaurante(itensPedido, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous. The result is returned exactly as the application service produces it.
        /// </summary>
        public IEnumerable<long> ObterNumerosMesasPendentesFechamento()
        {
            return _restauranteAppService.ObterNumerosMesasPendentesFechamento(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The company id is passed first here, ahead of the number and the freight total, unlike
        /// the argument order used elsewhere in this class.
        /// </summary>
        public void RatearFreteComItensMesaConta(long numero, decimal totalFrete)
        {
            _restauranteAppService.RatearFreteComItensMesaConta(_usuarioIdentity.IdEmpresa, numero, totalFrete);
        }

        /// <summary>
        /// Passes the whole identity rather than just the company id.
        /// </summary>
        public async Task<EntregadorDto> ObterDadosEntregador(IEnumerable<long> numerosMesaContaPedirMenu)
        {
            return await _restauranteAppService.ObterDadosEntregador(numerosMesaContaPedirMenu, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous. Only the credit id string is forwarded, with no identity data.
        /// </summary>
        public void SetarMesaContaCreditoParaNaoUtilizado(string idMesaContaCredito)
        {
            _restauranteAppService.SetarMesaContaCreditoParaNaoUtilizado(idMesaContaCredito);
        }
    }
}
