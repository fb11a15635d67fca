/*
 * Shell view model for the hospedagem module. It hosts HospedagemView in the module's region with
 * a ResolucaoTotalTrabalho.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Prism.Regions;
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting;
using Otus.Infraestrutura;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Hospedagens.ViewModels
{
    public class HospedagensViewModel : ModuloBase
    {
        public HospedagensViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloHospedagemRegion, "HospedagemView", new ResolucaoTotalTrabalho())
        {
        }

        public override void Original()
        {
            // Matching is by substring of the type name. For example,
            // HospedagensFinalizadasFichaView contains neither text, so Resolucao is reset.
            string viewAtual = ViewAtual().GetType().Name;

            if (!viewAtual.Contains("HospedagemView") && !viewAtual.Contains("RestauranteView"))
                Resolucao.Reset();
        }
    }
}
