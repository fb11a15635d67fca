/*
 * Fluent builder that collects the facades for every part of a fiscal document, along with the
 * access key, consultation URLs, CSC data and a QR flag. Criar turns these into either an
 * NfeFacade or an NfceFacade. Each Setar method stores its argument and returns the same factory,
 * so calls chain in any order and a repeated call overwrites the earlier value. Nothing is checked
 * before Criar, which forwards the stored values as they are, including nulls for anything never
 * set.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DocumentoFiscalFacadeFactory
    {
        /// <summary>
        /// Chooses the product in Criar: true builds an NfeFacade and false builds an NfceFacade.
        /// If never set it stays false, so the default result is an NfceFacade.
        /// </summary>
        private bool _tipoNfe;
        private IIdeBaseFacade _ideBaseFacade;
        private IEmitBaseFacade _emitBaseFacade;
        private IDestBaseFacade _destBaseFacade;
        private IEntregaFacade _entregaBaseFacade;
        private IAutXmlFacade _autXmlBaseFacade;
        private IDetFacade _detBaseFacade;
        private ITotalFacade _totalBaseFacade;
        private ITranspFacade _transpBaseFacade;
        /// <summary>
        /// The cobr, exporta, retirada and agropecuario facades reach only the NfeFacade branch of
        /// Criar. When an NfceFacade is built they are stored but ignored.
        /// </summary>
        private ICobrFacade _cobrBaseFacade;
        private IInfAdicFacade _infAdicBaseFacade;
        private IExportaFacade _exportaBaseFacade;
        private IPagFacade _pagBaseFacade;
        /// <summary>
        /// The URLs, CSC identifier, CSC and access key pass through LimparEspacos in their
        /// setters. Facades and flags are stored unchanged.
        /// </summary>
        private string _urlConsultaQrCode;
        private string _urlConsultaChaveAcesso;
        private string _identificadorCsc;
        private string _csc;
        private string _chaveAcesso;
        /// <summary>
        /// Passed to both products as the last constructor argument.
        /// </summary>
        private bool _gerarQRVersao3Nt2025001;
        private IInfRespTecFacade _infRespTecFacade;
        private IRetiradaFacade _retiradaFacade;
        private IInfIntermedFacade _infIntermedFacade;
        private IAgropecuarioFacade _agropecuarioFacade;

        public DocumentoFiscalFacadeFactory SetarIdeFacade(IIdeBaseFacade ideBaseFacade)
        {
            _ideBaseFacade = ideBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarEmitFacade(IEmitBaseFacade emitBaseFacade)
        {
            _emitBaseFacade = emitBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarDestFacade(IDestBaseFacade destBaseFacade)
        {
            _destBaseFacade = destBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarEntregaFacade(IEntregaFacade entregaBaseFacade)
        {
            _entregaBaseFacade = entregaBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarAutXmlFacade(IAutXmlFacade autXmlBaseFacade)
        {
            _autXmlBaseFacade = autXmlBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarDetFacade(IDetFacade detBaseFacade)
        {
            _detBaseFacade = detBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarTotalFacade(ITotalFacade totalBaseFacade)
        {
            _totalBaseFacade = totalBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarTranspFacade(ITranspFacade transpBaseFacade)
        {
            _transpBaseFacade = transpBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarCobrFacade(ICobrFacade cobrBaseFacade)
        {
            _cobrBaseFacade = cobrBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarInfAdicFacade(IInfAdicFacade infAdicBaseFacade)
        {
            _infAdicBaseFacade = infAdicBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarExportaFacade(IExportaFacade exportaBaseFacade)
        {
            _exportaBaseFacade = exportaBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarPagFacade(IPagFacade pagBaseFacade)
        {
            _pagBaseFacade = pagBaseFacade;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarUrlConsultaQrCode(string urlConsultaQrCode)
        {
            _urlConsultaQrCode = HelperString.LimparEspacos(urlConsultaQrCode);
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarUrlConsultaChaveAcesso(string urlConsultaChaveAcesso)
        {
            _urlConsultaChaveAcesso = HelperString.LimparEspacos(urlConsultaChaveAcesso);
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarIdentificadorCsc(string identificadorCsc)
        {
            _identificadorCsc = HelperString.LimparEspacos(identificadorCsc);
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarCsc(string csc)
        {
            _csc = HelperString.LimparEspacos(csc);
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarTipoNfe(bool tipoNfe)
        {
            _tipoNfe = tipoNfe;
            return this;
        }

        /// <summary>
        /// The key is only cleaned with LimparEspacos and forwarded to the product constructor. No
        /// length or digit check happens here.
        /// </summary>
        public DocumentoFiscalFacadeFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = HelperString.LimparEspacos(chaveAcesso);
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarGerarQRVersao3Nt2025001(bool gerarQRVersao3Nt2025001)
        {
            _gerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
            return this;
        }

        public DocumentoFiscalFacadeFactory SetarInfRespTecFacade(IInfRespTecFacade infRespTecFacade)
        {
            _infRespTecFacade = infRespTecFacade;
            return this;
        }
        public DocumentoFiscalFacadeFactory SetarRetiradaFacade(IRetiradaFacade retiradaFacade)
        {
            _retiradaFacade = retiradaFacade;
            return this;
        }
        public DocumentoFiscalFacadeFactory SetarInfIntermedFacade(IInfIntermedFacade infIntermedFacade)
        {
            _infIntermedFacade = infIntermedFacade;
            return this;
        }
        public DocumentoFiscalFacadeFactory SetarAgropecuarioFacade(IAgropecuarioFacade agropecuarioFacade)
        {
            _agropecuarioFacade = agropecuarioFacade;
            return this;
        }

        /// <summary>
        /// Returns a new facade from the current field values on each call. The factory itself is
        /// not reset, so a reused instance carries earlier settings forward.
        /// </summary>
        public IDocumentoFiscalBaseFacade Criar()
        {
            // The NfeFacade constructor takes cobr right after transp, then pag before infAdic.
            // These are followed by exporta, the access key, infRespTec, retirada, infIntermed and
            // agropecuario, and finally the URLs, CSC values and QR flag.
            if (_tipoNfe)
                return new NfeFacade(_ideBaseFacade, _emitBaseFacade, _destBaseFacade, 
                _entregaBaseFacade, _autXmlBaseFacade, _detBaseFacade, _totalBaseFacade, _transpBaseFacade, _cobrBaseFacade,
                _pagBaseFacade, _infAdicBaseFacade, _exportaBaseFacade, _chaveAcesso, _infRespTecFacade, _retiradaFacade, _infIntermedFacade, _agropecuarioFacade,
                _urlConsultaQrCode, _urlConsultaChaveAcesso, _identificadorCsc, _csc, _gerarQRVersao3Nt2025001);

            // The NfceFacade constructor takes pag before infAdic and has no slot for cobr,
            // exporta, retirada or agropecuario. It receives infIntermed after the CSC values
            // rather than with the other facades. Keep each argument list aligned with its
            // constructor's parameter order.
            return new NfceFacade(_ideBaseFacade, _emitBaseFacade, _destBaseFacade, _entregaBaseFacade, 
                    _autXmlBaseFacade, _detBaseFacade, _totalBaseFacade, _transpBaseFacade, _pagBaseFacade, 
                _infAdicBaseFacade, _chaveAcesso, _infRespTecFacade, _urlConsultaQrCode, _urlConsultaChaveAcesso, 
                _identificadorCsc, _csc, _infIntermedFacade, _gerarQRVersao3Nt2025001);
        }
    }
}
