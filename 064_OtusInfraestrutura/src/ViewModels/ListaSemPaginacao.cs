/*
 * Sets up a list without paging: the constructor creates the item collection, plugs in an unpaged
 * search over it, and registers the given data option. When navigation delivers a TDados object,
 * that object is loaded into the search context and the search command is run at once. Without
 * that object, the list is left unsearched.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Resources;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using IResult=MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IResult;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaSemPaginacao<TDados, TDto, TViewModel> : ListaSelecaoBase<TDto, TViewModel>
        where TDados : class
        where TDto : class
        where TViewModel : class, IViewModelBase, IViewModelTitulo, new()
    {
        protected ListaSemPaginacao(OpcaoDados<TDados> opcaoDados)
        {
            // Itens must exist before PesquisaSemPaginacao is built, because the search receives
            // this collection.
            Itens = new Itens<TDto, TViewModel>();
            SetarTipoPesquisa(new PesquisaSemPaginacao(Itens));
            Pesquisa.AdicionarOpcao(opcaoDados);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The data is looked up under the simple type name of TDados, and a value of another
            // type becomes null through the as-cast.
            var screenViewModelDados = navigationParameters[typeof(TDados).Name] as TDados;

            // Below, the explicit cast expects Pesquisa.Contexto to be an OpcaoDados<TDados>, such
            // as the option added in the constructor; any other context type throws
            // InvalidCastException.
            if (HelperObject.IsNull(screenViewModelDados))
            {
                return;
            }

            ((OpcaoDados<TDados>) Pesquisa.Contexto).SetarDados(screenViewModelDados);
            // Runs the search right away with 1 as the command parameter.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }
    }
}
