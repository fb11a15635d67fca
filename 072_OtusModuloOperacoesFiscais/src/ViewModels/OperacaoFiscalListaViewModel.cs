/*
 * List view model for fiscal operations that can return the rows the user picked through a
 * callback delivered in navigation parameters. When it navigates, it reads the parameters: a title
 * containing "Produto/Fornecedor" raises the page size to 100, and an optional selection callback
 * is stored and decides whether the checkboxes are shown. On return, the checked DTOs, or else the
 * current row, go to that callback; with no callback the base handles the return. Two commands
 * toggle a row or move to it, and both refresh the selected-count text.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.OperacoesFiscais.Views;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacaoFiscalListaViewModel : ListaEntity<OperacaoFiscalDto,
        OperacaoFiscalViewModel, IOperacaoFiscalModuleService, OperacaoFiscal>
    {
        /// <summary>
        /// Null when the list was opened without a selection callback;
        /// ProcessarParametroRetornadoCustom then falls back to the base return.
        /// </summary>
        private SelecaoNavigateParameterCallBack<IEnumerable<OperacaoFiscalDto>> _selecaoNavigateParameterCallBack;

        public OperacaoFiscalListaViewModel(ISessao sessao,
           IEntityAtivos<OperacaoFiscalDto, IOperacaoFiscalModuleService> ativos,
           IEntityInativos<OperacaoFiscalDto, IOperacaoFiscalModuleService> inativos)
           : base(sessao, typeof(OperacaoFiscalFichaAdicionarView).Name, typeof(OperacaoFiscalFichaAtualizarView).Name, ativos, inativos)
        {
            // The space-bar command is enabled only while Itens exists and reports a valid current
            // row.
            this.SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            this.SelecionarItemCommand = new DelegateCommand<OperacaoFiscalViewModel>(SelecionarItem);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A missing or non-string "Titulo" gives null from the cast, and the null falls
            // through to false, so the page size stays unchanged.
            if ((navigationParameters["Titulo"] as string)?.Contains("Produto/Fornecedor") ?? false)
            {
                Pesquisa.Contexto
                    .To<OpcaoPaginacao>()
                    .SetarRegistrosPorPagina(100);
            }

            // The page size is set before the base processes the parameters.
            base.OnParametroInformado(sender, navigationParameters);

            // The callback is looked up by its type's simple name; if it is absent or of another
            // type, the as cast yields null and selection mode is switched off.
            this.ProcessarParametroInformadoCustomListaCallBack(
                navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<OperacaoFiscalDto>>).Name]
                as SelecaoNavigateParameterCallBack<IEnumerable<OperacaoFiscalDto>>);
        }
        protected override void ProcessarParametroRetornadoCustom(OperacaoFiscalDto dto)
        {
            // Example: with two rows checked, both DTOs are sent; with none checked, a one-element
            // list holding the current row's DTO is sent instead.
            var dtos = ItensSelecionados.Any()
                ? ItensSelecionados
                : new List<OperacaoFiscalDto>() { Itens.ObterDtoItemSelecionado() };

            // When a callback exists, the base return is skipped entirely.
            if (_selecaoNavigateParameterCallBack.IsNotNull())
                _selecaoNavigateParameterCallBack?.CallBack(dtos);
            else
                base.ProcessarParametroRetornadoCustom(dto);
        }

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<OperacaoFiscalDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
            // Checkboxes appear only in selection mode, that is, when a callback arrived.
            this.CheckBoxVisibility = selecaoNavigateParameterCallBack.IsNotNull() ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility CheckBoxVisibility
        {
            get => this.GetProperty(() => this.CheckBoxVisibility);
            set => this.SetProperty(() => this.CheckBoxVisibility, value);
        }
        private bool PodeSelecionarItem()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido;
        }
        /// <summary>
        /// Space-bar path: toggles the current row's Selecionado flag instead of moving the cursor.
        /// </summary>
        private void SelecionarItem()
        {
            var selecionado = Itens.Selecionado;

            if (selecionado.IsNull())
                return;

            selecionado.Selecionar();
            // InformacaoItensSelecionados is computed, so it must be raised by hand after each
            // toggle.
            this.RaisePropertyChanged(() => this.InformacaoItensSelecionados);
        }

        /// <summary>
        /// Click path: only moves the current row to the given item and does not toggle its flag.
        /// </summary>
        private void SelecionarItem(OperacaoFiscalViewModel item)
        {
            if (item.IsNull())
                return;

            Itens.Selecionado = item;
            this.RaisePropertyChanged(() => this.InformacaoItensSelecionados);
        }
        public string InformacaoItensSelecionados
        {
            get
            {
                // Example: zero or one checked row gives an empty string, and three give "3 itens
                // selecionados".
                if (ItensSelecionados.Count() <= 1)
                    return string.Empty;

                return $"{ItensSelecionados.Count()} itens selecionados";
            }
        }

        public IEnumerable<OperacaoFiscalDto> ItensSelecionados => Itens?.ObterDtoItensSelecionados();

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
    }
}
