/*
 * Builds an NF-e on top of DocumentoFiscalBaseFacade, adding the cobrança and export groups, and
 * adds the supplementary QR code group only when the print type equals DanfeSimplificadoTipo2.
 * Unlike the NFC-e path, every optional facade, retirada and agropecuário included, goes to the
 * base. For any other print type the CSC values are neither checked nor used.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NfeFacade : DocumentoFiscalBaseFacade
    {
        /// <summary>
        /// Value of Ide.tpImp that turns on the CSC checks and the infNFeSupl group.
        /// </summary>
        private const int DanfeSimplificadoTipo2 = 6;

        public NfeFacade(
                IIdeBaseFacade ideFacade,
                IEmitBaseFacade emitFacade,
                IDestBaseFacade destBaseFacade,
                IEntregaFacade entregaFacade,
                IAutXmlFacade autXmlFacade,
                IDetFacade detFacade,
                ITotalFacade totalFacade,
                ITranspFacade transpFacade,
                ICobrFacade cobrFacade,
                IPagFacade pagFacade,
                IInfAdicFacade adicFacade,
                IExportaFacade exportaFacade,
                string chaveAcesso,
                IInfRespTecFacade infRespTecFacade,
                IRetiradaFacade retiradaFacade,
                IInfIntermedFacade infIntermedFacade,
                IAgropecuarioFacade agropecuarioFacade,
                string urlConsultaQrCode,
                string urlConsultaChaveAcesso,
                string identificadorCsc,
                string csc,
                bool gerarQRVersao3Nt2025001)
            : base(ideFacade, emitFacade, destBaseFacade, entregaFacade, autXmlFacade, detFacade, totalFacade, transpFacade, adicFacade, pagFacade, chaveAcesso, infRespTecFacade, retiradaFacade, infIntermedFacade, agropecuarioFacade)
        {
            // The null-conditional calls leave Cobr and Exporta null when no facade is given,
            // rather than failing.
            Nfe.InfNFe.Cobr = cobrFacade?.Obter<Cobr>();
            Nfe.InfNFe.Exporta = exportaFacade?.Obter<Exporta>();

            // Reads Ide from the InfNFe the base constructor built; any other tpImp returns here
            // and leaves infNFeSupl untouched.
            if (Nfe.InfNFe.Ide.tpImp != DanfeSimplificadoTipo2)
                return;

            // Both values are checked before infNFeSupl is created, so an empty one is reported
            // before any part of the group is written.
            AssertionConcern.AssertArgumentNotEmpty(identificadorCsc, "Identificador CSC não informado. É obrigatório para o DANFE simplificado tipo 2. No servidor, acesse 'Configurações > Configuração DFE'");
            AssertionConcern.AssertArgumentNotEmpty(csc, "CSC Código de Segurança do Contribuinte não informado. É obrigatório para o DANFE simplificado tipo 2. No servidor, acesse 'Configurações > Configuração DFE'");

            // Same sequence as the NFC-e facade: AdicionarInfNfe receives InfNFe after Cobr and
            // Exporta have been set.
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
