/*
 * Registers the receivables module with the Prism region manager, so that the receivables region
 * shows RecebimentoListaView, referred to by its type name, with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Recebimentos.Views;
using Prism.Regions;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentosViewModel : ModuloBase
    {
        #region Construtores

        public RecebimentosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRecebimentosRegion, typeof(RecebimentoListaView).Name, new ResolucaoBase())
        { }

        #endregion
    }
}
