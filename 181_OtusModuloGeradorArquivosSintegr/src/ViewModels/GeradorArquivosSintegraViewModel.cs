/*
 * View model for the Sintegra module's entry screen. It passes its base the region manager, the
 * module's region, the ficha view's type name and a new ResolucaoBase, and adds no behaviour of
 * its own.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosSintegra.Views;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class GeradorArquivosSintegraViewModel : ModuloBase
    {
        public GeradorArquivosSintegraViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivoSintegraRegion, typeof(GeradorArquivoSintegraFichaView).Name, new ResolucaoBase())
        {
        }
    }
}
