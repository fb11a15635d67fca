/*
 * Shell view model for the fiscal operations module that hands its base the region manager, the
 * module's region constant, the list view's type name as the view to show, and a new
 * ResolucaoBase.
 */
using MelriRa.Application.Main.Dto.Cadastros.Empresas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Produto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Permissoes;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.OperacoesFiscais.Views;
using Prism.Regions;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacoesFiscaisViewModel : ModuloBase
    {
        /// <summary>
        /// The type name matches the key under which the module registered the list view for
        /// navigation.
        /// </summary>
        public OperacoesFiscaisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloOperacoesFiscais, typeof(OperacaoFiscalListaView).Name, new ResolucaoBase()) { }
    }
}
