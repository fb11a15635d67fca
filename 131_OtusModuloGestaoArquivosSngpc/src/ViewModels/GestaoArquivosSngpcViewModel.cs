/*
 * Module-level view model that hands ModuloBase the region manager, the module region and the
 * ficha view name so the module can show its form.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Commands;
using Prism.Regions;

namespace Otus.Modulo.GestaoArquivosSngpc.ViewModels
{
    /// <summary>
    /// Classe que representa o viewmodel de Gestão do Arquivo Sngpc.
    /// </summary>
    public class GestaoArquivosSngpcViewModel : ModuloBase
    {        
        /// <summary>
        /// The view name must match the type registered with RegisterTypeForNavigation in the
        /// module, or navigation has no target.
        /// </summary>
        public GestaoArquivosSngpcViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGestaoArquivosSngpcRegion, "GestaoArquivoSngpcFichaView", new ResolucaoBase())
        {
            
        }       
        
    }
}
