/*
 * Declares a mobile service built around DocumentoAuxiliarVenda. Two methods build a Movimentacao
 * from the issuing Emitente, a PedidoMobile and the user's identity, and differ only in name. A
 * third method turns a document and its emitter into a string.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IDocumentoAuxiliarVendaMobileService
    {
        Movimentacao CriarDocumentoAuxiliarVenda(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        Movimentacao CriarDocumentoAuxiliarVendaSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes the concrete DocumentoAuxiliarVenda type, not the Movimentacao that the creation
        /// methods return, so callers must hold or cast to that type.
        /// </summary>
        string ObterImpressaoBase64(DocumentoAuxiliarVenda movimentacao, Emitente emitente);
    }
}
