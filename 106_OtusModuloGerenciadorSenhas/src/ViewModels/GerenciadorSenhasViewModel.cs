/*
 * Shell view model for the password module, passing the region manager, the module's region and
 * the list view's type name (its navigation key) to ModuloBase with a new ResolucaoBase.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GerenciadorSenhas.Views;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Reactive.Linq;

namespace Otus.Modulo.GerenciadorSenhas.ViewModels
{
    public class GerenciadorSenhasViewModel : ModuloBase
    {
        public GerenciadorSenhasViewModel(Prism.Regions.IRegionManager regionManager) : base(regionManager, Regioes.ModuloGerenciadorSenhaRegion, typeof(GerenciadorSenhaListaView).Name, new ResolucaoBase())
        {
        }
    }
}
