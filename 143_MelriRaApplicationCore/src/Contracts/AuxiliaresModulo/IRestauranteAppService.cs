/*
 * Declares the restaurant application-service contract around mesa/conta records identified by a
 * long number. It covers saving items and reservations, reading, transferring, closing and
 * reopening items, conference reports, credits, and delivery-person data. Most members take an
 * idEmpresa string, and several also take nomeUsuario; a few take IUsuarioIdentity instead. Mobile
 * variants mirror desktop ones using *Mobile DTOs. Most members return Task, but
 * ObterProximaSenha, GerarPedidoPainelPedidoRestaurante, ObterNumerosMesasPendentesFechamento,
 * RatearFreteComItensMesaConta and three credit members are synchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IRestauranteAppService
    {
        /// <summary>
        /// The two Salvar overloads differ by element type; only this one takes the extra bool
        /// restauranteImprimirAmbienteProducaoPainelPedido.
        /// </summary>
        Task Salvar(IEnumerable<ItemMesaContaDto> itens, string idEmpresa, string nomeUsuario, bool restauranteImprimirAmbienteProducaoPainelPedido);
               
        Task Salvar(IEnumerable<ItemMesaContaMobileDto> itens, string idEmpresa, string nomeUsuario);

        Task SalvarReserva(ReservaMesaDto reserva, string idEmpresa);

        /// <summary>
        /// numero is a long, while numeroMesa and numeroNovaMesa elsewhere are int; an int passed
        /// where a long is expected still compiles.
        /// </summary>
        Task<MesaContaDto> Obter(long numero, string idEmpresa);
       
        Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaConta(long numero, string idEmpresa);

        Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaContaPorId(string idEmpresa, IEnumerable<string> ids);

        /// <summary>
        /// isAutoatendimento is passed as a string, not a bool.
        /// </summary>
        Task<MesaContaMobileDto> ObterMobile(long numero, string idEmpresa, string isAutoatendimento);

        /// <summary>
        /// The mobile transfer below takes the same ItemMesaContaDto input but returns
        /// ItemMesaContaMobileDto.
        /// </summary>
        Task<IEnumerable<ItemMesaContaDto>> TransferirItensMesaConta(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferindoTodosItens, int numeroMesa, string idEmpresa, string nomeUsuario);

        Task<IEnumerable<ItemMesaContaMobileDto>> TransferirItensMesaContaMobile(IEnumerable<ItemMesaContaDto> itens, long mesaContaDestino, bool transferirTodosItens, int numeroMesa, string idEmpresa, string nomeUsuario);

        /// <summary>
        /// One overload takes the counters cer, coo, numeroSequencialEcf and numeroFabricacao and
        /// returns text lines. The next takes a TamanhoBobina and returns an Impressao.
        /// </summary>
        Task<IEnumerable<string>> ObterRelatorioConferenciaMesaConta(long mesaConta, int cer, int coo, int numeroSequencialEcf, string numeroFabricacao, string idEmpresa);

        Task<Impressao> ObterRelatorioConferenciaMesaConta(long mesaConta, string idEmpresa, TamanhoBobina tamanhoBobina);

        Task<IEnumerable<ItemMesaContaDto>> ObterItensTransferidos(string idEmpresa);

        Task<IEnumerable<MesaContaAbertaDto>> ObterMesasContasAbertas(string idEmpresa);

        /// <summary>
        /// Takes several mesa/conta numbers plus ccf and a fabrication number; the mobile variant
        /// drops those fiscal arguments.
        /// </summary>
        Task<IEnumerable<ItemMesaContaDto>> ObterItensParaDocumentoFiscal(IEnumerable<long> numeroMesasContas, string idEmpresa, long ccf, string numeroFabricacaoEcf, string nomeUsuario);

        Task<IEnumerable<ItemMesaContaMobileDto>> ObterItensParaDocumentoFiscalMobile(IEnumerable<long> numeroMesasContas, string idEmpresa, string nomeUsuario);

        /// <summary>
        /// Scrum:11692
        /// Cria um numero de Ticket
        /// </summary>
        /// <param name="usuarioIdentity">Usuario da sessão</param>
        /// <returns>Numero da senha CS05-00387</returns>
        int ObterProximaSenha(IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<ItemMapaMesaDto>> ObterItensMapaMesas(string idEmpresa);

        /// <summary>
        /// Argument order matters because an int mesa number placed in a long slot still compiles.
        /// </summary>
        Task<IEnumerable<ItemMesaContaDto>> ObterPedidoFechadoPorDataMesaConta(DateTime dataInicial, DateTime dataFinal,
            long numeroMesaContaParaObterItens, long numeroNovaComanda, int numeroNovaMesa, string garcomReferencia, string idEmpresa);

        Task<IEnumerable<ItemMapaMesaMobileDto>> ObterItensMapaMesasMobile(string idEmpresa);
        Task ExcluirReserva(ReservaMesaDto reserva, string idEmpresa);
        Task<IEnumerable<ItemMesaContaDto>> ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(long numeroMesaConta, string idEmpresa);
        Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodo(DateTime dataInicial, DateTime dataFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia,
            string idEmpresa, bool mostrarSomentePedirMenu);
        /// <summary>
        /// Adds horaInicial and horaFinal as full DateTime values after the two dates.
        /// </summary>
        Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodoEHorario(DateTime dataInicial, DateTime dataFinal, DateTime horaInicial, DateTime horaFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, string idEmpresa, bool mostrarSomentePedirMenu);
        Task<IEnumerable<ItensMesaContaCanceladosRelatorioDto>> ObterInformacoesItensCancelados(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// The final params long[] lets callers list numbers inline or pass an array; the result is
        /// domain ItemMesaConta entities, not DTOs.
        /// </summary>
        Task<IEnumerable<ItemMesaConta>> FecharMesasContas(string idEmpresa, long ccf, string numeroFabricaoEcf, string nomeUsuario, params long[] numeroMesasContas);
        /// <summary>
        /// Also returns domain ItemMesaConta entities rather than DTOs.
        /// </summary>
        Task<IEnumerable<ItemMesaConta>> ObterItensParaImprimirConferenciaMesa(long numeroMesaConta, string idEmpresa);
        Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterMesasPorSituacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto>> ObterTempoDePermanenciaEConsumo(DateTime dataInicial, DateTime dataFinal, string pessoaDocumento, string idEmpresa);
        Task<IEnumerable<ItemMesaContaDto>> ObterUltimoPedido(long numeroNovaComanda, int numeroNovaMesa, string pessoaDocumento, string garcomReferencia, string idEmpresa);
        Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterResumoMesasContasAbertas(string idEmpresa);
        /// <summary>
        /// Takes only item references, with no company id.
        /// </summary>
        Task ReabrirItensMesasContas(IEnumerable<string> itensMesasContasReferencias);
        Task<IEnumerable<ItemMesaContaDto>> FecharItensMesasContas(IEnumerable<ItemMesaContaParcialDto> itensMesasContasParciais, string idEmpresa, string nomeUsuario);

        Task SalvarMesaContaCredito(MesaContaCreditoDto mesaContaCreditoDto, string idEmpresa, string nomeUsuario);
        /// <summary>
        /// Unlike the other Obter members, it takes setarComoUtilizados, a bool that by its name
        /// also changes credit state.
        /// </summary>
        Task<IEnumerable<MesaContaCreditoDto>> ObterMesaContaCreditoNaoUtilizado(IEnumerable<long> numerosMesasContas, bool setarComoUtilizados, string idEmpresa);
        Task<IEnumerable<ItemEstornarMesaContaCreditoDto>> ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(long numeroMesaConta, DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// This member, the next and SetarMesaContaCreditoParaNaoUtilizado are the synchronous void
        /// credit calls.
        /// </summary>
        void ReabrirCreditosMesasContas(IEnumerable<string> referenciasMesaContaCredito, string idEmpresa);
        void RemoverMesaContaCredito(string referencia);

        /// <summary>
        /// Items are identified by reference strings, and the authorizing user name is passed
        /// separately from the session identity.
        /// </summary>
        Task SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(IEnumerable<string> itensMesasContasReferencias, string nomeUsuarioAutorizouCancelamento, IUsuarioIdentity usuarioIdentity);
        void GerarPedidoPainelPedidoRestaurante(IEnumerable<ItemPedidoRestauranteDto> itensPedido, IUsuarioIdentity usuarioIdentity);
        IEnumerable<long> ObterNumerosMesasPendentesFechamento(string idEmpresa);
        /// <summary>
        /// totalFrete is the only decimal parameter in this contract.
        /// </summary>
        void RatearFreteComItensMesaConta(string idEmpresa, long numero, decimal totalFrete);
        Task<MesaContaMobileDto> ObterPorNumeroMesaContaPedirMenuJaImpresso(long numero, string idEmpresa);
        Task RegistrarEntregador(string idEmpresa, EntregadorDto entregador);
        Task RemoverEntregador(string idEmpresa, EntregadorDto entregador);

        /// <summary>
        /// Takes several pedir-menu numbers but returns a single EntregadorDto.
        /// </summary>
        Task<EntregadorDto> ObterDadosEntregador(IEnumerable<long> numerosMesaContaPedirMenu, IUsuarioIdentity usuarioIdentity);
        void SetarMesaContaCreditoParaNaoUtilizado(string idMesaContaCredito);
       
    }
}
