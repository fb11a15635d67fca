/*
 * Adds multi-selection to a maintenance list. When the caller supplies a list callback, check
 * boxes are shown and all marked DTOs are returned at once. Selecionar gathers the marked DTOs,
 * falling back to the current item when none are marked, validates the whole set and then returns
 * it. Two commands change the selection: one marks the current item from the space bar, the other
 * makes a given row current. Both refresh the count text.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaSelecaoMultiplaManutencaoBase<TDto, TViewModel, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
       where TDto : BaseDto
       where TViewModel : class, IViewModelPrincipal, IViewModelSelecao, IViewModelDtoBase, new()
    {
        /// <summary>
        /// Stays null unless the caller passed a list callback; that value picks the list path in
        /// ProcessarParametroRetornadoCustom.
        /// </summary>
        private SelecaoNavigateParameterCallBack<IEnumerable<TDto>> _selecaoNavigateParameterCallBack;
        protected ValidateParameter<IEnumerable<TDto>> ValidateParameterLista;

        protected ListaSelecaoMultiplaManutencaoBase(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha) : 
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<TViewModel>(SelecionarItem);
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // Base processing runs first. Then the list callback and the list validator are read
            // from their type-name keys, and missing entries become null.
            base.OnParametroInformado(sender, navigationParameters);
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<TDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<TDto>>);
            ProcessarParametroValidacaoDto(navigationParameters[typeof(ValidateParameter<IEnumerable<TDto>>).Name] as ValidateParameter<IEnumerable<TDto>>);
        }

        /// <summary>
        /// When a list callback exists, all gathered DTOs go to it and dto is ignored; otherwise
        /// the single-item handling applies.
        /// </summary>
        protected override void ProcessarParametroRetornadoCustom(TDto dto)
        {
            var itensSelecionados = ObterItensSelecionados();

            if (HelperObject.IsNotNull(_selecaoNavigateParameterCallBack))
            {
                _selecaoNavigateParameterCallBack?.CallBack(itensSelecionados);
                return;
            }

            base.ProcessarParametroRetornadoCustom(dto);
        }

        private IEnumerable<TDto> ObterItensSelecionados()
        {
            // With nothing marked, the result is a one-element list holding the current item's
            // DTO, so a single pick still yields a list.
            if (!ItensSelecionados.Any())
            {
                IEnumerable<TDto> itensSelecionados = new List<TDto>()
                {
                    Itens.ObterDtoItemSelecionado()
                };

                return itensSelecionados;
            }

            return ItensSelecionados;
        }
        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
            // Check boxes are visible only when a list callback was supplied, and collapsed
            // otherwise.
            CheckBoxVisibility = HelperObject.IsNotNull(selecaoNavigateParameterCallBack) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ProcessarParametroValidacaoDto(ValidateParameter<IEnumerable<TDto>> validateParameter)
        {
            ValidateParameterLista = validateParameter;
        }

        public Visibility CheckBoxVisibility
        {
            get { return GetProperty(() => CheckBoxVisibility); }
            set { SetProperty(() => CheckBoxVisibility, value); }
        }

        private bool PodeSelecionarItem() =>
            HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;

        /// <summary>
        /// No active check runs here; the list validator sees the whole set, and errors are shown
        /// through HelperException.ShowLastException.
        /// </summary>
        protected override async System.Threading.Tasks.Task Selecionar()
        {
            try
            {
                var itemSelecionado = await ObterDtoItemSelecionado();
                var itensSelecionados = ObterItensSelecionados();

                // A false result leaves the view open and returns nothing.
                if (!ValidarItensSelecionados(itensSelecionados))
                {
                    return;
                }

                // itemSelecionado is used only on the single-item path; the list path gathers the
                // marked items again.
                ProcessarParametroRetornadoCustom(itemSelecionado);

                FecharView();
            }
            catch (System.Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private bool ValidarItensSelecionados(IEnumerable<TDto> itensSelecionados)
            => ValidateParameterLista?.Execute(itensSelecionados) ?? true;

        /// <summary>
        /// Space-bar handler, enabled by PodeSelecionarItem only when Itens exists and its
        /// selection is valid; it calls Selecionar on the current view model.
        /// </summary>
        private void SelecionarItem()
        {
            var viewModelSelecionado = Itens.Selecionado;

            if (HelperObject.IsNull(viewModelSelecionado))
                return;

            viewModelSelecionado.Selecionar();
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        /// <summary>
        /// Makes the given row current and refreshes the count text; a null item is ignored.
        /// </summary>
        private void SelecionarItem(TViewModel item)
        {
            if (HelperObject.IsNull(item))
                return;

            Itens.Selecionado = item;
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        public string InformacaoItensSelecionados
        {
            get
            {
                // Empty for zero or one marked item; three marked items give "3 itens
                // selecionados". Count() enumerates the selection each time it is called.
                if (ItensSelecionados.Count() <= 1)
                {
                    return string.Empty;
                }
                return $"{ItensSelecionados.Count()} itens selecionados";
            }
        }

        /// <summary>
        /// Null when Itens is null.
        /// </summary>
        public IEnumerable<TDto> ItensSelecionados => Itens?.ObterDtoItensSelecionados();

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
    }
}
