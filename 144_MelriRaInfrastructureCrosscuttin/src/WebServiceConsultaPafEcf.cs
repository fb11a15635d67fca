/*
 * Queries a fixed BlocoX endpoint. Building the proxy and then the service in the constructor
 * makes an instance ready to call right away, and Consultar passes the object's text form to the
 * operation the object names.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class WebServiceConsultaPafEcf : WebServicePafEcfBase
    {
        /// <summary>
        /// The proxy is built from the service description and instantiated here, before any
        /// query.
        /// </summary>
        public WebServiceConsultaPafEcf()
        {
            GerarProxyAssembly();
            GerarService();
        }

        #region Propriedades

        /// <summary>
        /// A new information object with a fixed description and address is returned on each read,
        /// with no dependence on any state code.
        /// </summary>
        public override InformacaoServico Informacao
        {
            get
            {
                return new InformacaoServico
                {
                    Descricao = "BlocoX",
                    Url = "http://webservices.sef.sc.gov.br/wsdfesiv/blocox.asmx"
                };
            }
        }

        /// <summary>
        /// The object's text form is passed as the single argument to the operation named by its
        /// MetodoEnviar.
        /// </summary>
        public TOut Consultar<TOut>(EnvioFiscoBase objeto)
        {
            return Executar<TOut>(objeto.MetodoEnviar, new object[] { objeto.ToText() });
        }
        #endregion Propriedades

    }
}
