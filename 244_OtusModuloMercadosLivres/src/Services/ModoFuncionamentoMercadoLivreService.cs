/*
 * Builds one Seletor of panels and fills it with the three panel view models. Each panel is given
 * that same Seletor and the API service through parameter overrides, so a panel can switch to
 * another panel by selecting it on the shared Seletor. Dependencies that are not overridden, such
 * as PainelUsuario's IWService, are filled in by the container.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.MercadosLivres.ViewModels.Paineis;

namespace Otus.Modulo.MercadosLivres.Services
{
    public class ModoFuncionamentoMercadoLivreService
    {
        /// <summary>
        /// ParameterOverrides match constructor parameters by name, and every panel constructor
        /// names its selector parameter seletor.
        /// </summary>
        protected const string DescricaoParametroSeletor = "seletor";
        protected const string DescricaoParametroApi = "ercadoLivreApiService";

        public ModoFuncionamentoMercadoLivreService(IUnityContainer container,
            IMercadoLivreApiService mercadoLivreApiService)
        {

            Seletor = container.Resolve<Seletor<IPainel>>();

            // Panels are resolved and added here, at construction, so all three exist before any
            // view model selects one of them.
            Seletor.Adicionar(container.Resolve<PainelValidarToken>(
                new ParameterOverrides()
                    .Add(DescricaoParametroSeletor, Seletor)
                    .Add(DescricaoParametroApi, mercadoLivreApiService)));
           
            Seletor.Adicionar(container.Resolve<PainelObterToken>(
                new ParameterOverrides()
                    .Add(DescricaoParametroSeletor, Seletor)
                    .Add(DescricaoParametroApi, mercadoLivreApiService))); 
            
            Seletor.Adicionar(container.Resolve<PainelUsuario>(
                new ParameterOverrides()
                    .Add(DescricaoParametroSeletor, Seletor)
                    .Add(DescricaoParametroApi, mercadoLivreApiService)));

        }

        public Seletor<IPainel> Seletor { get; set; }
    }
}
