/*
 * Builds an NFC-e document on top of DocumentoFiscalBaseFacade, passing null for the retirada and
 * agropecuário facades, then fills payment and the supplementary QR code group. The identificador
 * CSC and the CSC are checked with AssertionConcern.AssertArgumentNotEmpty before anything is
 * written to Nfe, with messages pointing to the DFE configuration screen.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{

    public class NfceFacade : DocumentoFiscalBaseFacade
    {
        public NfceFacade(IIdeBaseFacade ideFacade, IEmitBaseFacade emitFacade, IDestBaseFacade destBaseFacade, IEntregaFacade entregaFacade, IAutXmlFacade autXmlFacade, IDetFacade detFacade, ITotalFacade totalFacade, ITranspFacade transpFacade, IPagFacade pagFacade, IInfAdicFacade adicFacade,
            string chaveAcesso, IInfRespTecFacade infRespTecFacade, string urlConsultaQrCode, string urlConsultaChaveAcesso, string identificadorCsc, string csc, IInfIntermedFacade infIntermedFacade, bool gerarQRVersao3Nt2025001)
            : base(ideFacade, emitFacade, destBaseFacade, entregaFacade, autXmlFacade, detFacade, totalFacade, transpFacade, adicFacade, pagFacade, chaveAcesso, infRespTecFacade, null, infIntermedFacade, null)
        {
            AssertionConcern.AssertArgumentNotEmpty(identificadorCsc, "Identificador CSC NFC-e não informado. No servidor, acesse 'Configurações > Configuração DFE'");
            AssertionConcern.AssertArgumentNotEmpty(csc, "CSC Código de Segurança do Contribuinte - NFC-e não informado. No servidor, acesse 'Configurações > Configuração DFE'");

            // Payment is stored as a one-item list holding the Pag from pagFacade, replacing any
            // value Pag already had.
            Nfe.InfNFe.Pag = new List<Pag> { pagFacade.Obter<Pag>() };

            // The supplementary group is created fresh and filled in sequence; AdicionarInfNfe
            // runs after Pag is assigned, so it receives InfNFe with the payment already in place.
            // The consultation URL first passes through HelperString.CopiarTexto with 85.
            Nfe.infNFeSupl = new infNFeSupl();
            Nfe.infNFeSupl.AdicionarUrlQrCode(urlConsultaQrCode);
            Nfe.infNFeSupl.AdicionarUrlConsulta(HelperString.CopiarTexto(urlConsultaChaveAcesso, 85));
            Nfe.infNFeSupl.AdicionarIdentificadorCsc(identificadorCsc);
            Nfe.infNFeSupl.AdicionarCsc(csc);
            Nfe.infNFeSupl.AdicionarInfNfe(Nfe.InfNFe);
            Nfe.infNFeSupl.SetarGerarQRVersao3Nt2025001(gerarQRVersao3Nt2025001);
        }
    }
}
