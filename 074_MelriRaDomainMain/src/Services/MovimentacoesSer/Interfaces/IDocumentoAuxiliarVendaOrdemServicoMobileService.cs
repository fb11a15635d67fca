/*
 * Declares the service-order variant of the mobile auxiliary sales document. Its creation methods
 * take the same Emitente, PedidoMobile and user identity and return a Movimentacao. Its print
 * method also accepts extra DevExpress pages.
 */
using DevExpress.XtraPrinting;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IDocumentoAuxiliarVendaOrdemServicoMobileService
    {
        Movimentacao CriarDocumentoAuxiliarVendaOrdemServico(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        Movimentacao CriarDocumentoAuxiliarVendaOrdemServicoSemEfetivar(Emitente empresa, PedidoMobile pedidoMobile, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// paginasAnexas defaults to null, so callers with no attached DevExpress PageList can omit
        /// it. The parameter also appears on the matching GerarPdf overload and in the e-mail
        /// service.
        /// </summary>
        string ObterImpressaoBase64(DocumentoAuxiliarVendaOrdemServico movimentacao, Emitente emitente, PageList paginasAnexas = null);
    }
}
