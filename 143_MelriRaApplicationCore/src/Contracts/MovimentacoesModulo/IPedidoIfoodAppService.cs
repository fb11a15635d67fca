/*
 * Declares the application-side contract for iFood orders: opening, closing and syncing the store,
 * moving an order through its steps, courier and cancellation handling, consumer requests, paged
 * search, a period report and item remapping. Every member takes the caller's IUsuarioIdentity, so
 * each operation runs for a given user. Orders are named by a plain string, called
 * pedidoReferencia in some members and id in others. Most members return a Task; the period report
 * and the two remapping summaries are synchronous.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IPedidoIfoodAppService
    {
        Task AbrirRestaurante(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Unlike opening and closing the store, this returns a bool that callers can branch on.
        /// </summary>
        Task<bool> SincronizarStatusLoja(IUsuarioIdentity usuarioIdentity);
        Task FecharRestaurante(IUsuarioIdentity usuarioIdentity);
        Task Confirmar(IUsuarioIdentity usuarioIdentity, string pedidoReferencia);
        Task Preparar(IUsuarioIdentity usuarioIdentity, string pedidoReferencia);
        Task Despachar(IUsuarioIdentity usuarioIdentity, string id);
        Task Finalizar(IUsuarioIdentity usuarioIdentity, string id);
        Task SolicitarEntregador(IUsuarioIdentity usuarioIdentity, string id);
        Task CancelarEntregador(IUsuarioIdentity usuarioIdentity, string id);
        /// <summary>
        /// Returns the cancellation reasons for one order as CancelationReasons values from the
        /// iFood orders API types.
        /// </summary>
        Task<IEnumerable<CancelationReasons>> ObterOpcoesCancelamento(IUsuarioIdentity usuarioIdentity, string id);
        /// <summary>
        /// Takes both a free-text reason and an int cancellation code.
        /// </summary>
        Task SolicitarCancelamento(IUsuarioIdentity usuarioIdentity, string id, string motivo, int codigoCancelamento);
        Task DisponibilizarRetirada(IUsuarioIdentity usuarioIdentity, string id);

        /// <summary>
        /// Paging defaults to page 1 with 30 entries per page; both are short, so neither can
        /// exceed 32767.
        /// </summary>
        Task<PaginaEntityDto> Pesquisar(
           IUsuarioIdentity usuarioIdentity,
           FiltroSituacaoPedidoIfood filtroSituacaoPedidoIfood,
           string informacao,
           short pagina = 1,
           short tamanho = 30);

        /// <summary>
        /// Unlike the other members, this one takes the identity last, after the order reference
        /// and a print flag.
        /// </summary>
        Task<IEnumerable<ItemPedidoRestauranteDto>> ObterItensPedidoRestaurante(
            string pedidoReferencia, bool restauranteImprimirAmbienteProducaoPainelPedido, IUsuarioIdentity usuarioIdentity);

        Task AceitarCancelamentoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia);
        Task NegarCancelamentoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia);
        /// <summary>
        /// Only the accepting variant carries an Address; the rejecting one below needs just the
        /// order reference.
        /// </summary>
        Task AceitarAlteracaoEnderecoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia,Address endereco);
        Task NegarAlteracaoEnderecoFeitoPeloConsumidor(IUsuarioIdentity usuarioIdentity, string pedidoReferencia);

        DocumentosAuxiliaresPorPeriodoDto PedidoIfoodPorPeriodo(
           SituacaoPedidoIfood situacaoPedidoIfood,
           DateTime dataInicial,
           DateTime dataFinal,
           IUsuarioIdentity usuarioIdentity);

        Task<RemapeamentoIfoodDto> ObterRemapeamento(IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the same RemapeamentoIfoodDto type that ObterRemapeamento returns, so a fetched
        /// mapping can be edited and passed back.
        /// </summary>
        Task<ResultadoRemapeamentoIfoodDto> AplicarRemapeamento(IUsuarioIdentity usuarioIdentity, RemapeamentoIfoodDto remapeamento);
        /// <summary>
        /// Needs no mapping argument and returns the same result type as AplicarRemapeamento.
        /// </summary>
        Task<ResultadoRemapeamentoIfoodDto> DesfazerRemapeamento(IUsuarioIdentity usuarioIdentity);
        ResumoRemapeamentoIfoodDto ObterResumoItemRemapeamento(
            IUsuarioIdentity usuarioIdentity, string codigoDestino, bool menu, string codigoItem);
        ResumoRemapeamentoIfoodDto ObterResumoComplementoRemapeamento(
            IUsuarioIdentity usuarioIdentity, string codigo, TipoComplementoIfood tipo);
    }
}
