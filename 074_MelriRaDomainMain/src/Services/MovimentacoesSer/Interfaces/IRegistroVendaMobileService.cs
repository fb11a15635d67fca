/*
 * Declares the mobile sales-record service. CriarRegistroVenda builds a record from a PedidoMobile
 * and returns an Impressao. ObterImpressoBase64 renders an existing RegistroVenda to a string, and
 * ObterImpressoPorDocumentoFiscalId looks one up by id. All three take a LarguraImpressoMobile
 * printer width.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IRegistroVendaMobileService
    {
        Impressao CriarRegistroVenda(Emitente empresa, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile, LarguraImpressoMobile larguraImpressao);
        /// <summary>
        /// The parameter order puts Emitente first and the document second, the reverse of the
        /// NFC-e and NF-e ObterImpressoBase64 methods.
        /// </summary>
        string ObterImpressoBase64(Emitente empresa, RegistroVenda registroVenda, LarguraImpressoMobile larguraImpressora);
		Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao);
    }
}
