/*
 * Declares the mobile NF-e service. It has the same four operations as the NFC-e mobile interface
 * but takes no printer-width argument anywhere. Creation and lookup return an Impressao.
 * ObterNFeProc feeds the NFeProc that ObterImpressoBase64 renders with configuration and emitter.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface INotaFiscalEletronicaMobileService
    {
        Impressao CriarNotaFiscalEletronica(Emitente empresa, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile);
		NFeProc ObterNFeProc(NotaFiscalEletronica nfe);
        string ObterImpressoBase64(NFeProc nfeProc, Configuracao configuracao, Emitente emitente);
        Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId);
    }
}
