/*
 * Holds electronic invoice settings for NF-e and NFC-e: the NFC-e security code and its
 * identifier, contingency modalities, emission types, the environment, the certificate thumbprint
 * and the certificate validity. Enum-typed values arrive as strings and are converted by
 * StringToEnum. Text values are stored exactly as given.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;

namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Nfe
    {
        public string CscCodigoSegurancaContribuinteNfce { get; private set; }
        public string IdentificadorCscNfce { get; private set; }
        /// <summary>
        /// Before any setter runs, NFC-e uses offline contingency and normal emission.
        /// </summary>
        public TipoModalidadeContingenciaPadraoNfce ModalidadeContingenciaPadraoNfce { get; private set; } = TipoModalidadeContingenciaPadraoNfce.ContingenciaOffilineNfce;
        public TipoEmissaoNfce TiposEmissaoNfce { get; private set; } = TipoEmissaoNfce.Normal;
        /// <summary>
        /// Starts in Homologacao, the test environment, until SetarTipoAmbiente sets another value.
        /// </summary>
        public TipoAmbiente TipoAmbiente { get; private set; } = TipoAmbiente.Homologacao;
        public string CertificadoDigitalNFeThumbPrint { get; private set; }
        /// <summary>
        /// NF-e contingency starts as SVC-AN and emission as normal.
        /// </summary>
        public TipoModalidadeContingenciaPadraoNfe ModalidadeContingenciaPadraoNfe { get; private set; } = TipoModalidadeContingenciaPadraoNfe.ContingenciaSvcan;
        public TipoEmissaoNfe TipoEmissaoNfe { get; private set; } = TipoEmissaoNfe.Normal;
        /// <summary>
        /// Validity is kept as text. Nothing here parses it or compares it with the current date.
        /// </summary>
        public string ValidadeCertificado { get; private set; }

        public void SetarCscCodigoSegurancaContribuinteNfce(string cscCodigoSegurancaContribuinteNfce)
        {
            CscCodigoSegurancaContribuinteNfce = cscCodigoSegurancaContribuinteNfce;
        }

        public void SetarIdentificadorCscNfce(string identificadorCscNfce)
        {
            IdentificadorCscNfce = identificadorCscNfce;
        }

        public void SetarModalidadeContingenciaPadraoNfce(string modalidadeContingenciaPadraoNfce)
        {
            ModalidadeContingenciaPadraoNfce = modalidadeContingenciaPadraoNfce.StringToEnum<TipoModalidadeContingenciaPadraoNfce>();
        }

        public void SetarTiposEmissaoNfce(string tiposEmissaoNfce)
        {
            TiposEmissaoNfce = tiposEmissaoNfce.StringToEnum<TipoEmissaoNfce>();
        }

        public void SetarTipoAmbiente(string tipoAmbiente)
        {
            TipoAmbiente = tipoAmbiente.StringToEnum<TipoAmbiente>();
        }

        public void SetarCertificadoDigitalNFeThumbPrint(string certificadoDigitalNFeThumbPrint)
        {
            CertificadoDigitalNFeThumbPrint = certificadoDigitalNFeThumbPrint;
        }

        public void SetarModalidadeContingenciaPadraoNfe(string modalidadeContingenciaPadraoNfe)
        {
            ModalidadeContingenciaPadraoNfe = modalidadeContingenciaPadraoNfe.StringToEnum<TipoModalidadeContingenciaPadraoNfe>();
        }

        public void SetarTipoEmissaoNfe(string tipoEmissaoNfe)
        {
            TipoEmissaoNfe = tipoEmissaoNfe.StringToEnum<TipoEmissaoNfe>();
        }

        public void SetarValidadeCertificado(string validadeCertificado)
        {
            ValidadeCertificado = validadeCertificado;
        }
    }
}
