/*
 * Registers the accounting-file module in its region and opens the ficha view, identified by its
 * type name; the class adds no members, so all behavior is inherited from ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.CompositesEvents;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosContabilidade.Views;
using Prism.Events;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosContabilidade.ViewModels
{
    public class GeradorArquivosContabilidadeViewModel : ModuloBase
    {
        public GeradorArquivosContabilidadeViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGeradorArquivoContabilidadeRegion, typeof(GeradorArquivoContabilidadeFichaView).Name, new ResolucaoBase()) { }
    }
}
