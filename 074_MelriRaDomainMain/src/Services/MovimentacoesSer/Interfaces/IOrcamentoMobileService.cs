/*
 * Declares the mobile quote service. Two creation methods build a Movimentacao from Emitente,
 * PedidoMobile and user identity, and differ only in name. ObterImpressaoBase64 renders a concrete
 * Orcamento with its emitter to a string.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IOrcamentoMobileService
    {
        Movimentacao CriarOrcamento(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        Movimentacao CriarOrcamentoSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Requires the Orcamento type, so the Movimentacao returned by creation must be cast
        /// before it is passed here.
        /// </summary>
        string ObterImpressaoBase64(Orcamento movimentacao, Emitente emitente);
    }
}
