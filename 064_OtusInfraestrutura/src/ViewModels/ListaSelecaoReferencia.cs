/*
 * Provides a reference list that lets the user tick several rows and hand them back to the screen
 * that opened it. On navigation, it looks for a selection callback among the parameters. When one
 * is present, the row checkboxes become visible and returning a result calls that callback instead
 * of the base return path. Two commands change the selection, one from the space bar and one from
 * a clicked row view model. Each command then refreshes the summary text that counts the ticked
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaSelecaoReferencia<TDto, TViewModel, TService, TModulo> : ListaReferencia<TDto, TViewModel, TService, TModulo>
        where TDto : BaseDto
        where TViewModel : class, IViewModelPrincipal, IViewModelSelecao, IViewModelDtoBase, new()
        where TService : IReferenciaAdicionarService<TDto>, IReferenciaAtualizarService<TDto>
    {
        /// <summary>
        /// Set on every navigation, and null when the parameters carry no callback of the matching
        /// type; while non-null it changes what a returned result does.
        /// </summary>
        private SelecaoNavigateParameterCallBack<IEnumerable<TDto>> _selecaoNavigateParameterCallBack;

        protected ListaSelecaoReferencia(Infraestrutura.Interfaces.ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, params IEntityBase<TDto, TService>[] opcoesPesquisa) : base(sessao, viewAdicionarFicha, viewAtualizarFicha, service, opcoesPesquisa)
        {
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<TViewModel>(SelecionarItem);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // typeof(...).Name of a generic type is its short name with an arity suffix, so the
            // key is the same for any TDto; the as-cast yields null when the stored callback is
            // for another element type.
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<TDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<TDto>>);
        }

        protected override void ProcessarParametroRetornadoCustom(TDto dto)
        {
            // Ticked rows win; with none ticked, the highlighted row alone is sent, e.g. zero
            // ticks and row B highlighted gives a one-item list holding B's dto.
            var dtos = (ItensSelecionados.Any() ? ItensSelecionados : new List<TDto> { Itens.ObterDtoItemSelecionado() });
            
            if (HelperObject.IsNotNull(_selecaoNavigateParameterCallBack))
            {
                _selecaoNavigateParameterCallBack?.CallBack(dtos);
                // Returning here skips the base processing, so the callback replaces the ordinary
                // single-item return.
                return;
            }

            base.ProcessarParametroRetornadoCustom(dto);
        }

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
            // Checkboxes are shown only in callback mode, which is the only mode where several
            // rows are returned.
            CheckBoxVisibility = HelperObject.IsNotNull(selecaoNavigateParameterCallBack) ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility CheckBoxVisibility
        {
            get { return GetProperty(() => CheckBoxVisibility); }
            set { SetProperty(() => CheckBoxVisibility, value); }
        }

        public bool PodeSelecionarItem()
        {
            // Can-execute for the space-bar command, false while there is no list or no valid
            // current row.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        private void SelecionarItem()
        {
            var item = Itens.Selecionado;

            if (HelperObject.IsNull(item))
            {
                return;
            }

            item.Selecionar();
            // The ticked set changed, so the summary text must be re-read by the view.
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        private void SelecionarItem(TViewModel item)
        {
            if (HelperObject.IsNull(item))
            {
                return;
            }

            // Only moves the current row; unlike the space-bar path it does not call Selecionar on
            // the item.
            Itens.Selecionado = item;
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        public string InformacaoItensSelecionados
        {
            get
            {
                // Zero or one ticked row shows nothing; three ticked rows yield "3 itens
                // selecionados".
                if (ItensSelecionados.Count() <= 1)
                {
                    return string.Empty;
                }

                return string.Format("{0} itens selecionados", ItensSelecionados.Count());
            }
        }

        public IEnumerable<TDto> ItensSelecionados
        {
            // Null when Itens has not been created.
            get { return Itens?.ObterDtoItensSelecionados(); }
        }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand SelecionarItemCommand { get; set; }
    }
}
