/*
 * List screen for editing. EditarCommand asks the service, through Canal, for an updatable DTO for
 * the selected item. It then navigates to the update view with a TViewModel built from that DTO.
 * After a successful navigation Itens switch to Edicao, so the next Itens.Atualizar replaces the
 * selected row. Editing needs permission and a selection, and PodeAtualizar is re-raised whenever
 * Itens.Selecionado changes so bindings refresh.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntityAtualizar<TDto, TService, TViewModel, TModulo> : ListaBase<TDto, TViewModel>
        where TDto : class
        where TService : IReferenciaAtualizarService<TDto>
        where TViewModel : class, IViewModelPrincipal, new()
    {
        private readonly IWService _service;
        protected readonly string _viewAtualizarFicha;
        protected ListaEntityAtualizar(ISessao sessao, IWService service, string viewAtualizarFicha, IEntityAtivos<TDto, TService> ativos)
        {
            _service = service;
            _viewAtualizarFicha = viewAtualizarFicha;
            EditarCommand = new AsyncCommand(Editar, PodeEditar, false, true);
            // Pesquisa and Itens already exist here because the ListaBase constructor runs first.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);

            Itens.PropertyChanged += ItensOnPropertyChanged;
        }

        private void ItensOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Matches by name string; other property changes on Itens are ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado")) return;
            RaisePropertyChanged(() => PodeAtualizar);
        }

        protected async Task Editar()
        {
            // The DTO sent comes from the current selection at execution time.
            var dto = await _service.Canal<TService, Task<TDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
            Navegar(_viewAtualizarFicha, navigationResult => { if (navigationResult.Result == true) Itens.Estado.AlterarEdicao(); }, new NavigationParameters { { typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal } });
        }

        /// <summary>
        /// The Itens null check covers calls after Dispose, which sets Itens to null.
        /// </summary>
        protected bool PodeEditar() => DadosSistema.VerificarPermissao<TModulo, Atualizar>() && Itens != null && Itens.SelecionadoValido;
        public bool PodeAtualizar => PodeEditar();

        public ICommand EditarCommand { get; set; }

        public override void Dispose()
        {
            EditarCommand = null;
            base.Dispose();
        }
    }
}
