/*
 * Shell view model for the hospitalization region. It opens InternacaoView by default and uses a
 * ResolucaoTotalTrabalho resolution.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Internacoes.ViewModels
{
    public class InternacoesViewModel : ModuloBase
    {
        public InternacoesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloInternacaoRegion, nameof(Modulo.Internacoes.Views.InternacaoView),
                new ResolucaoTotalTrabalho())
        {
        }

        public override void Original()
        {
            // Resets the resolution for any current view whose type name does not contain
            // "InternacaoView". InternacoesView, for example, does not contain it.
            if (ViewAtual().GetType().Name.Contains(nameof(Views.InternacaoView)) == false)
            {
                Resolucao.Reset();
            }
        }
    }
}
