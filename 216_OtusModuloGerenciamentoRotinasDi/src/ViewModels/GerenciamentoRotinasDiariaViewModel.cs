/*
 * Registers the daily-routine module with the region manager, naming
 * "GerenciamentoRotinaDiariaFichaView" as its view and using a ResolucaoTotalTrabalho; Original
 * resets that resolution unless the current view is that view.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class GerenciamentoRotinasDiariaViewModel : ModuloBase
    {
        #region Constructors
        public GerenciamentoRotinasDiariaViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloGerenciamentoRotinasDiaria, "GerenciamentoRotinaDiariaFichaView", new ResolucaoTotalTrabalho())
        {
        }
        #endregion //Constructors

        #region Methods
        public override void Original()
        {
            // Uses Contains, so any view whose type name includes this text counts as that view.
            if (!ViewAtual().GetType().Name.Contains("GerenciamentoRotinaDiariaFichaView"))
            {
                Resolucao.Reset();
            }
        }
        #endregion //Methods
    }
}
