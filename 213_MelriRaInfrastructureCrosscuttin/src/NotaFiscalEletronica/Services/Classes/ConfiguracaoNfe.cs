/*
 * NFe configuration that can only be built through Criar, because the constructor is private.
 * Every argument, including the certificate and the proxy, goes unchanged to the Configuracao base
 * constructor. The cnpjEmitente argument fills the base's cpfCnpjEmitente parameter. No validation
 * happens in this class.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using System.Net;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes
{
    public class ConfiguracaoNfe : Configuracao
    {
        private ConfiguracaoNfe(int codigoUfEmitente, string cpfCnpjEmitente, TipoAmbiente tipoAmbiente, TipoEmissao tipoEmissao, Enum.TipoDocumento tipoDocumento, CertificadoDigital certificadoDigital, IWebProxy proxy)
            : base(codigoUfEmitente, cpfCnpjEmitente, tipoAmbiente, tipoEmissao, tipoDocumento, certificadoDigital, proxy)
        {
        }

        public static ConfiguracaoNfe Criar(int codigoUfEmitente, string cnpjEmitente, TipoAmbiente tipoAmbiente, TipoEmissao tipoEmissao, Enum.TipoDocumento tipoDocumento, CertificadoDigital certificadoDigital, IWebProxy proxy)
        {
            return new ConfiguracaoNfe(codigoUfEmitente, cnpjEmitente, tipoAmbiente, tipoEmissao, tipoDocumento, certificadoDigital, proxy);
        }
    }
}
