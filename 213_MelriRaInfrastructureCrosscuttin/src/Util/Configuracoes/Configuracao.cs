/*
 * Bundles the issuer settings: state code, CPF/CNPJ, environment, emission type, document type,
 * certificate and proxy. The settings are built through Criar or a subclass, since the constructor
 * is protected. Only the state code can change after construction, either through its public
 * setter or through SetarCodigoUfEmitente.
 */
using System.Net;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes
{
    public class Configuracao
    {
        protected Configuracao(int codigoUfEmitente, string cpfCnpjEmitente, TipoAmbiente tipoAmbiente, TipoEmissao tipoEmissao, TipoDocumento tipoDocumento, CertificadoDigital certificadoDigital, IWebProxy proxy)
        {
            CodigoUfEmitente = codigoUfEmitente;
            CpfCnpjEmitente = cpfCnpjEmitente;
            TipoAmbiente = tipoAmbiente;
            TipoEmissao = tipoEmissao;
            TipoDocumento = tipoDocumento;
            CertificadoDigital = certificadoDigital;
            Proxy = proxy;
        }

        public static Configuracao Criar(int codigoUfEmitente, string cnpjEmitente, TipoAmbiente tipoAmbiente, TipoEmissao tipoEmissao, TipoDocumento tipoDocumento, CertificadoDigital certificadoDigital, IWebProxy proxy)
        {
            // The cnpjEmitente argument is stored as CpfCnpjEmitente, with no check on its
            // content.
            return new Configuracao(codigoUfEmitente, cnpjEmitente, tipoAmbiente, tipoEmissao, tipoDocumento, certificadoDigital, proxy);
        }

        /// <summary>
        /// Unlike the other members, this one has a public setter, so it can change outside
        /// SetarCodigoUfEmitente as well.
        /// </summary>
        public int CodigoUfEmitente { get; set; }

        public string CpfCnpjEmitente { get; }

        public TipoAmbiente TipoAmbiente { get; }

        public TipoEmissao TipoEmissao { get; }

        public TipoDocumento TipoDocumento { get; }

        public CertificadoDigital CertificadoDigital { get; }

        public IWebProxy Proxy { get; }

        public void SetarCodigoUfEmitente(int codigoUfEmitente)
        {
            CodigoUfEmitente = codigoUfEmitente;
        }
    }
}
