/*
 * Base for queries that sign a request with a certificate and send it through
 * WebServiceConsultaPafEcf, getting back a typed response. Inicializar must run first to create
 * the client and store the certificate, or ExecutarConsulta throws.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public abstract class ConsultaService<TIn, TOut> 
        where TIn : EnvioFiscoBase 
        where TOut : RespostaConsulta
    {
        #region "Variáveis"

        private WebServiceConsultaPafEcf _webServiceConsulta;
        private X509Certificate2 _certificado;

        #endregion

        #region "Métodos"

        /// <summary>
        /// Calling again replaces both the client and the certificate; a null certificate is
        /// accepted here but fails later, at signing.
        /// </summary>
        public void Inicializar(X509Certificate2 certificado)
        {
            this._webServiceConsulta = new WebServiceConsultaPafEcf();
            this._certificado = certificado;
        }

        private void validarWebService()
        {
            if (_webServiceConsulta == null)
            {
                throw new Exception("WebService inválido. Verifique as configurações!");
            }
        }
        #endregion

        #region "Protected Methods"
        /// <summary>
        /// The request is signed in place before sending, so the caller's object carries the
        /// signature afterwards.
        /// </summary>
        public TOut ExecutarConsulta(TIn envio)
        {
            validarWebService();
            return _webServiceConsulta.Consultar<TOut>(AssinarObjeto(envio));
        }
        #endregion

        #region "Métodos Privados"

        /// <summary>
        /// Returns the same instance it received, after Assinar has set its signature.
        /// </summary>
        private TIn AssinarObjeto(TIn objeto)
        {
            if (_certificado == null)
            {
                throw new Exception("Certificado digital inválido. Verifique!");
            }

            AssinaturaEnvioFisco.Assinar(objeto, _certificado);
            return objeto;
        }

        #endregion

    }
}
