/*
 * Drives the account list screen, handing the base ListaReferencia the add and update form view
 * names and two sources: active accounts and inactive accounts. When navigation brings a
 * SelecaoNavigateParameterCallBack, the list switches to selection mode and shows checkboxes. On
 * return, the chosen ContaDto items go to that callback instead of the base return path. The
 * space-bar command and the item command change the selection and re-raise the selected-count
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.CondicoesPagamentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaListaViewModel : ListaReferencia<ContaDto, ContaViewModel, IContaModuleService, Conta>
    {
        public ContaListaViewModel(ISessao sessao, IWService service, IEntityAtivos<ContaDto, IContaModuleService> ativos, IEntityInativos<ContaDto, IContaModuleService> inativos)
            : base(sessao, typeof (Views.ContaFichaAdicionarView).Name, typeof (Views.ContaFichaAtualizarView).Name, service, new IEntityBase<ContaDto, IContaModuleService>[] { ativos, inativos })
        {
            // The space-bar command toggles the mark on the highlighted row and is enabled only
            // while PodeSelecionarItem holds, that is, while Itens exists and has a valid
            // highlighted item.
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<ContaViewModel>(SelecionarItem);
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The callback is looked up under its own type name; a value of another type becomes
            // null through the as cast, which turns selection mode off.
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<ContaDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<ContaDto>>);
        }

        private SelecaoNavigateParameterCallBack<IEnumerable<ContaDto>> _selecaoNavigateParameterCallBack;
        protected override void ProcessarParametroRetornadoCustom(ContaDto dto)
        {
            // With no checked items, the highlighted row alone is sent as a one-element list; the
            // dto argument is only used on the base path, when no callback was supplied.
            var itens = ItensSelecionados.Any() ? ItensSelecionados : new List<ContaDto> { Itens.ObterDtoItemSelecionado() };
            if (_selecaoNavigateParameterCallBack.IsNotNull())
                _selecaoNavigateParameterCallBack?.CallBack(itens);
            else
                base.ProcessarParametroRetornadoCustom(dto);
        }
        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<ContaDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
            // Checkboxes are visible only in selection mode and collapsed otherwise, so each
            // navigation sets this again from the new parameter.
            CheckBoxVisibility = selecaoNavigateParameterCallBack.IsNotNull() ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility CheckBoxVisibility
        {
            get { return GetProperty(() => CheckBoxVisibility); }
            set { SetProperty(() => CheckBoxVisibility, value); }
        }

        private bool PodeSelecionarItem() { return Itens.IsNotNull() && Itens.SelecionadoValido; }
        private void SelecionarItem()
        {
            // Toggles Selecionado on the highlighted row rather than setting it, so pressing space
            // twice unmarks it; a null highlight does nothing.
            ContaViewModel contaViewModel = Itens.Selecionado;
            if (contaViewModel.IsNull())
                return;
            contaViewModel.Selecionar();
            // The count text is re-raised so the view reads it again after the mark changes.
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }
        private void SelecionarItem(ContaViewModel item)
        {
            // Moves the highlight to the given row without marking it; a null argument is ignored.
            if (item.IsNull())
                return;
            Itens.Selecionado = item;
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        public string InformacaoItensSelecionados
        {
            get
            {
                // Example: three selected items give "3 itens selecionados", while one or none
                // give an empty string, so the label appears only for multiple selections.
                return ItensSelecionados.Count() > 1 ? string.Format("{0} itens selecionados", ItensSelecionados.Count()) : string.Empty;
            }
        }

        public IEnumerable<ContaDto> ItensSelecionados
        {
            get
            {
                // Null when Itens is null.
                return Itens?.ObterDtoItensSelecionados();
            }
        }

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
    }
}
