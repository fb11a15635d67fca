/*
 * Adds multi-row selection and a return callback to an unpaged list fed by a data option. The
 * space-bar command marks the current row through Selecionar, and the row command only moves the
 * current row. A callback of type SelecaoNavigateParameterCallBack is read from each navigation's
 * parameters. When a result is returned, the callback (if any) gets the ticked dtos, and the base
 * processing then still runs.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using System.Collections.Generic;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaSelecaoSemPaginacao<TDados, TDto, TViewModel> : ListaSemPaginacao<TDados, TDto, TViewModel>
        where TViewModel : class, IViewModelBase, IViewModelSelecao, new() where TDados
        : class where TDto : class
    {
        private SelecaoNavigateParameterCallBack<IEnumerable<TDto>> _selecaoNavigateParameterCallBack;

        protected ListaSelecaoSemPaginacao(OpcaoDados<TDados> opcaoDados) : base(opcaoDados)
        {
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<TViewModel>(SelecionarItem);
        }

        private bool PodeSelecionarItem()
        {
            // Can-execute for the space-bar command; SelecionarItem() below dereferences
            // Itens.Selecionado and relies on this check passing first.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        private void SelecionarItem()
        {
            Itens.Selecionado.Selecionar();
        }

        private void SelecionarItem(TViewModel item)
        {
            if (HelperObject.IsNull(item))
            {
                return;
            }

            Itens.Selecionado = item;
        }

        public IEnumerable<TDto> ItensSelecionados
        {
            get { return Itens?.ObterDtoItensSelecionados(); }
        }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

        public ICommand SelecionarItemCommand { get; set; }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The key is the generic type's short name, so a callback for another element type is
            // found but cast to null.
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<TDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<TDto>>);
        }

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TDto>> selecaoNavigateParameterCallBack)
        {
            // Overwritten on each navigation; null clears callback mode.
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
        }

        protected override void ProcessarParametroRetornadoCustom(TDto dto)
        {
            // Unlike the reference list, there is no fallback to the current row, so an empty
            // ticked set sends an empty sequence, and the base return runs afterwards.
            _selecaoNavigateParameterCallBack?.CallBack(ItensSelecionados);
            base.ProcessarParametroRetornadoCustom(dto);
        }
    }
}
