/*
 * Passes the region manager, the commissions region constant, the ComissaoFichaView type name and
 * a new ResolucaoBase to ModuloBase. The class adds nothing beyond that constructor.
 */
#region

using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Comissoes.Views;

#endregion

namespace Otus.Modulo.Comissoes.ViewModels
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class ComissoesViewModel : ModuloBase
    {
        public ComissoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloComissoes, typeof(ComissaoFichaView).Name,new ResolucaoBase())
        {
        }
    }
}
