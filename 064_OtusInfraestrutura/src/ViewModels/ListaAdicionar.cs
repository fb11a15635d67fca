/*
 * Adds to a selection list a command that opens an add form through navigation. It passes either a
 * blank TViewModel or one built from a DTO, keyed by the view model type's name. When navigation
 * succeeds, Itens switch to Adicao state, so the next Itens.Atualizar appends the saved record.
 * PodeAdicionar gates the command through DadosSistema's permission check for TModulo.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaAdicionar<TDto, TViewModel, TModulo> : ListaSelecaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
    {
        protected readonly string _viewAdicionarFicha;
        protected ListaAdicionar(ISessao sessao, string viewAdicionarFicha) : base(sessao)
        {
            _viewAdicionarFicha = viewAdicionarFicha;
            // The command is enabled only while PodeAdicionar returns true.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar, true);
        }

        protected virtual void Adicionar()
        {
            Navegar(_viewAdicionarFicha, navigationResult => { if (navigationResult.Result == true) Itens.Estado.AlterarAdicao();}, new NavigationParameters { { typeof(TViewModel).Name, new TViewModel() } });
        }

        public virtual void Adicionar(TDto dto)
        {
            // The view model is created through its DTO-taking constructor so the form opens
            // prefilled.
            Navegar(_viewAdicionarFicha, navigationResult => { if (navigationResult.Result == true) Itens.Estado.AlterarAdicao(); }, new NavigationParameters{{typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal}});
        }

        protected virtual bool PodeAdicionar() => DadosSistema.VerificarPermissao<TModulo, Adicionar>();

        public ICommand AdicionarCommand { get; set; }

        public override void Dispose()
        {
            // The command is released before base disposal clears Itens and Pesquisa.
            AdicionarCommand = null;
            base.Dispose();
        }
    }
}
