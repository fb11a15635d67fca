/*
 * Declares the mobile NFC-e service. It creates an NFC-e from a PedidoMobile and returns an
 * Impressao, and reads an existing one by fiscal document id. ObterNFeProc turns an NFC-e into an
 * NFeProc, and ObterImpressoBase64 renders that NFeProc to a string. LarguraImpressoMobile carries
 * the printer width through creation, rendering and lookup.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface INotaFiscalConsumidorEletronicaMobileService
    {
        Impressao CriarNotaFiscalConsumidorEletronica(Emitente empresa, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile, LarguraImpressoMobile larguraImpressora);
		/// <summary>
		/// ObterNFeProc and ObterImpressoBase64 chain together: the NFeProc returned here is the
		/// first argument of ObterImpressoBase64.
		/// </summary>
		NFeProc ObterNFeProc(NotaFiscalConsumidorEletronica nfce);
        string ObterImpressoBase64(NFeProc nfeProc, Configuracao configuracao, Emitente emitente, LarguraImpressoMobile larguraImpressora);
        /// <summary>
        /// Identifies the document by string id together with the Emitente, not by entity.
        /// </summary>
        Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao);
    }
}
