/*
 * Module entry view model; gives ModuloBase the region manager, the module region and the ficha
 * view's type name, which is also its default navigation key.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ExportarArquivosContabilidade.Views;
using Prism.Regions;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels
{
    public class ExportarArquivosContabilidadeViewModel : ModuloBase
    {
        public ExportarArquivosContabilidadeViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloExportarArquivoContabilidadeRegion, typeof(ExportarArquivoContabilidadeFichaView).Name, new ResolucaoBase())
        {
            
        }
    }
}
