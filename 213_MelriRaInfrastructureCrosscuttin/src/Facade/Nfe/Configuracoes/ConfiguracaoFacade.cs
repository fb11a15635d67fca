/*
 * Builds the NF-e configuration. A fluent factory collects the emitter, environment, emission
 * type, document type, CSC values, certificate, proxy and three feature flags, and Criar hands
 * them to ConfiguracaoFacade. That class keeps the plain values as properties and builds a
 * ConfiguracaoNfe from the core ones. The setters can be called in any order and repeated, with
 * the last value winning; any setter left uncalled leaves its field at 0, null or false. Obter
 * returns the built configuration cast to the requested type, or null when the type does not
 * match.
 */
using System.Net;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes
{
    public class ConfiguracaoFacade : IConfiguracaoFacade
    {
        private readonly ConfiguracaoNfe _configuracao;

        public ConfiguracaoFacade(int codigoUfEmitente, string cnpjEmitente, int tipoAmbiente, int tipoEmissao, TipoDocumento tipoDocumento, string csc, string identificadorCsc, ICertificadoDigitalFacade certificadoDigital, IWebProxy proxy, bool gerarNovosCodigosPagamentoNt2020006, bool gerarQRVersao3Nt2025001, bool gerarCamposReferenteReformaTributariaConsumo)
        {
            TipoAmbiente = tipoAmbiente;
            TipoEmissao = tipoEmissao;
            TipoDocumento = tipoDocumento;
            CSC = csc;
            IdentificadorCSC = identificadorCsc;
            GerarNovosCodigosPagamentoNt2020006 = gerarNovosCodigosPagamentoNt2020006;
            GerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
            GerarCamposReferenteReformaTributariaConsumo = gerarCamposReferenteReformaTributariaConsumo;

            // Ambiente and TipoEmissaoNfe read the properties assigned just above, so those
            // assignments must stay before this call. The CSC values and the three flags are not
            // passed on here; they are only exposed as properties. certificadoDigital must not be
            // null, and its Obter yields null if the wrapped object is not a CertificadoDigital.
            _configuracao = ConfiguracaoNfe.Criar(
                codigoUfEmitente,
                cnpjEmitente,
                Ambiente,
                TipoEmissaoNfe,
                TipoDocumento,
                certificadoDigital.Obter<CertificadoDigital>(),
                proxy);
        }

        /// <summary>
        /// These are plain integer casts, so an int with no matching enum member is passed through
        /// unchanged rather than rejected.
        /// </summary>
        protected TipoAmbiente Ambiente => (TipoAmbiente)TipoAmbiente;
        protected TipoEmissao TipoEmissaoNfe => (TipoEmissao)TipoEmissao;

        public int TipoAmbiente { get; }
        public int TipoEmissao { get; }
        /// <summary>
        /// Unlike the other properties this one has a public setter, but changing it later does not
        /// update the configuration already built in the constructor.
        /// </summary>
        public TipoDocumento TipoDocumento { get; set; }
        public string CSC { get; }
        public string IdentificadorCSC { get; }
        public bool GerarNovosCodigosPagamentoNt2020006 { get; }
        public bool GerarQRVersao3Nt2025001 { get; }
        public bool GerarCamposReferenteReformaTributariaConsumo { get; }

        public TConfiguracaoNfe Obter<TConfiguracaoNfe>() where TConfiguracaoNfe : class
        {
            return _configuracao as TConfiguracaoNfe;
        }
    }

    /// <summary>
    /// This builder is mutable. One instance can call Criar repeatedly, and each call makes a new
    /// facade from the current field values.
    /// </summary>
    public class ConfiguracaoFacadeFactory
    {
        private int _codigoUfEmitente;
        private ICertificadoDigitalFacade _certificadoDigital;
        private string _cnpjEmitente;
        private int _tipoAmbiente;
        private int _tipoEmissao;
        private TipoDocumento _tipoDocumento;
        private string _cSC;
        private string _identificadoCSC;
        private IWebProxy _proxy;

        private bool _gerarNovosCodigosPagamentoNt2020006;
        private bool _gerarQRVersao3Nt2025001;
        private bool _gerarCamposReferenteReformaTributariaConsumo;

        public ConfiguracaoFacadeFactory SetarCodigoUfEmitente(int codigoUfEmitente)
        {
            _codigoUfEmitente = codigoUfEmitente;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarCertificadoDigital(ICertificadoDigitalFacade certificadoDigitalFacade)
        {
            _certificadoDigital = certificadoDigitalFacade;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarCnpjEmitente(string cnpjEmitente)
        {
            _cnpjEmitente = cnpjEmitente;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarTipoAmbiente(int tipoAmbiente)
        {
            _tipoAmbiente = tipoAmbiente;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarTipoEmissao(int tipoEmissao)
        {
            _tipoEmissao = tipoEmissao;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarTipoDocumento(TipoDocumento tipoDocumento)
        {
            _tipoDocumento = tipoDocumento;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarCSC(string cSC)
        {
            // Both CSC values go through HelperString.LimparEspacos before they are stored. Other
            // strings, such as the CNPJ, are stored exactly as given.
            _cSC = HelperString.LimparEspacos(cSC);
            return this;
        }

        public ConfiguracaoFacadeFactory SetarIdentificadoCSC(string identificadoCSC)
        {
            _identificadoCSC = HelperString.LimparEspacos(identificadoCSC);
            return this;
        }

        public ConfiguracaoFacadeFactory SetarProxy(IWebProxy webProxy)
        {
            _proxy = webProxy;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarGerarNovosCodigosPagamentoNt2020006(bool gerarNovosCodigosPagamentoNt2020006)
        {
            _gerarNovosCodigosPagamentoNt2020006 = gerarNovosCodigosPagamentoNt2020006;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarGerarQRVersao3Nt2025001(bool gerarQRVersao3Nt2025001)
        {
            _gerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
            return this;
        }

        public ConfiguracaoFacadeFactory SetarGerarCamposReferenteReformaTributariaConsumo(bool gerarCamposReferenteReformaTributariaConsumo)
        {
            _gerarCamposReferenteReformaTributariaConsumo = gerarCamposReferenteReformaTributariaConsumo;
            return this;
        }

        public IConfiguracaoFacade Criar()
        {
            // No field is checked here. An unset certificate reaches the constructor as null and
            // fails there when Obter is called on it.
            return new ConfiguracaoFacade(_codigoUfEmitente, _cnpjEmitente, _tipoAmbiente, _tipoEmissao, _tipoDocumento, _cSC, _identificadoCSC, _certificadoDigital, _proxy, _gerarNovosCodigosPagamentoNt2020006, _gerarQRVersao3Nt2025001, _gerarCamposReferenteReformaTributariaConsumo);
        }
    }
}
