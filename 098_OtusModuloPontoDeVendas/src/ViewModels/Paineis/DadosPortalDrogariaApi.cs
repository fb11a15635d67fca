/*
 * Carries the CNPJ for a drugstore-portal validation call through the ObjectJson base, built with
 * Criar().ComCnpj(...). ComCnpj sets the value on the current object and returns a copy from
 * Build.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DadosPortalDrogariaApi : ObjectJson
    {
        private DadosPortalDrogariaApi() { }

        private DadosPortalDrogariaApi(string cnpj)
        {
            this.cnpj = cnpj;
        }

        public string cnpj { get; set; }

        protected DadosPortalDrogariaApi Build()
        {
            return new DadosPortalDrogariaApi(cnpj);
        }
        
        public static DadosPortalDrogariaApi Criar()
        {
            return new DadosPortalDrogariaApi();
        }
        
        public DadosPortalDrogariaApi ComCnpj(string cnpj)
        {
            this.cnpj = cnpj;
            return Build();
        }

        /// <summary>
        /// This overrides the base class's endpoint with a fixed relative path, which is the same
        /// for every CNPJ.
        /// </summary>
        public override string EndPoint
        {
            get { return "v1/validar_portal_drogaria/"; }
        }
    }
}
