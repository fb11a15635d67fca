/*
 * Collects the settings for a fiscal-document strategy through chained setters and hands them to
 * the DocumentoFiscalStrategy constructor in Criar. Each setter stores one value and returns the
 * same factory, so calls can come in any order and a repeated call keeps the last value. Fields
 * never set keep their language defaults (null, 0, false or the enum's zero value) and are
 * forwarded unchanged.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using System.Net;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class DocumentoFiscalStrategyFactory
    {
        /// <summary>
        /// These fields hold pending values until Criar reads them, and nothing in this class
        /// validates them.
        /// </summary>
        private string _cnpjEmpresa;

        private int _codigoIbgeUfEmpresa;

        private int _tipoAmbiente;

        private TipoDocumento _tipoDocumento;

        private int _tipoEmissao;

        private string _tumbPrint;

        private string _pin;

        private string _empresaReferencia;

        private IWebProxy _proxy;

        private bool _gerarNovosCodigosPagamentoNt2020006;

        private bool _gerarQRVersao3Nt2025001;

        private bool _gerarCamposReferenteReformaTributariaConsumo;

        /// <summary>
        /// Returning this lets the next setter follow in the same expression.
        /// </summary>
        public virtual DocumentoFiscalStrategyFactory SetarCnpjEmpresa(string cnpjEmpresa)
        {
            _cnpjEmpresa = cnpjEmpresa;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarCodigoIbgeUfEmpresa(int codigoIbgeUfEmpresa)
        {
            _codigoIbgeUfEmpresa = codigoIbgeUfEmpresa;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarTipoAmbiente(int tipoAmbiente)
        {
            _tipoAmbiente = tipoAmbiente;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarTipoDocumento(TipoDocumento tipoDocumento)
        {
            _tipoDocumento = tipoDocumento;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarTipoEmissao(int tipoEmissao)
        {
            _tipoEmissao = tipoEmissao;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarTumbPrint(string tumbPrint)
        {
            _tumbPrint = tumbPrint;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarPin(string pin)
        {
            _pin = pin;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarProxy(IWebProxy proxy)
        {
            _proxy = proxy;
            return this;
        }

        /// <summary>
        /// Like the two flags after it, this value goes straight through to the configuration
        /// builder in DocumentoFiscalStrategy.
        /// </summary>
        public virtual DocumentoFiscalStrategyFactory SetarGerarNovosCodigosPagamentoNt2020006(bool gerarNovosCodigosPagamentoNt2020006)
        {
            _gerarNovosCodigosPagamentoNt2020006 = gerarNovosCodigosPagamentoNt2020006;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarGerarQRVersao3Nt2025001(bool gerarQRVersao3Nt2025001)
        {
            _gerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
            return this;
        }

        public virtual DocumentoFiscalStrategyFactory SetarGerarCamposReferenteReformaTributariaConsumo(bool gerarCamposReferenteReformaTributariaConsumo)
        {
            _gerarCamposReferenteReformaTributariaConsumo = gerarCamposReferenteReformaTributariaConsumo;
            return this;
        }

        /// <summary>
        /// Each call builds a new strategy from the values held at that moment, so one factory can
        /// produce several strategies. Changing a field afterwards does not alter a strategy
        /// already created, though a proxy object is passed by reference and so shared. The
        /// strategy constructor builds its configuration immediately, so any exception from that
        /// build surfaces here.
        /// </summary>
        public virtual IDocumentoFiscalStrategy Criar()
        {
            return new DocumentoFiscalStrategy(_cnpjEmpresa,
                _codigoIbgeUfEmpresa,
                _tipoAmbiente,
                _tipoDocumento,
                _tipoEmissao,
                _tumbPrint,
                _empresaReferencia,
                _proxy,
                _gerarNovosCodigosPagamentoNt2020006,
                _gerarQRVersao3Nt2025001,
                _gerarCamposReferenteReformaTributariaConsumo);
        }
    }
}
