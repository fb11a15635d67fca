/*
 * Entry view model for the generator module. It hands ModuloBase the region manager, the module's
 * region name, the name of the ficha view to navigate to, and a new ResolucaoBase.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosEfdContribuicao.Views;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class GeradorArquivosEfdContribuicaoViewModel : ModuloBase
    {
        public GeradorArquivosEfdContribuicaoViewModel(IRegionManager regionManager)
            : base(regionManager,
                   Regioes.ModuloGeradorArquivoEfdContribuicaoRegion,
                   typeof(GeradorArquivoEfdContribuicaoFichaView).Name,
                   new ResolucaoBase())
        {
        }
    }
}
