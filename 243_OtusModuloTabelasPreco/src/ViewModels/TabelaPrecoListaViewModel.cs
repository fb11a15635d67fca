/*
 * Lists price tables and, when opened with a selection callback, acts as a picker. In that mode
 * the checkboxes become visible, and returning from the list hands the chosen tables to the
 * callback instead of taking the base return path. Rows are selected by clicking or with the
 * space-bar command, and each selection refreshes the summary text that counts selected tables.
 * The base ListaEntity receives the names of the add and update form views.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.Buttons;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TabelasPreco.Views;
using Prism.Regions;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoListaViewModel : ListaEntity<TabelaPrecoDto, TabelaPrecoViewModel, ITabelaPrecoModuleService, TabelaPreco>
    {
        private SelecaoNavigateParameterCallBack<IEnumerable<TabelaPrecoDto>> _selecaoNavigateParameterCallBack;

        public TabelaPrecoListaViewModel(ISessao sessao, IEntityAtivos<TabelaPrecoDto, ITabelaPrecoModuleService> ativos, IEntityInativos<TabelaPrecoDto, ITabelaPrecoModuleService> inativos) : base(sessao,
            typeof(TabelaPrecoFichaAdicionarView).Name,
            typeof(TabelaPrecoFichaAtualizarView).Name, ativos, inativos)
        {
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<TabelaPrecoViewModel>(SelecionarItem);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The callback is read under its own type name. A value of any other type becomes null
            // through the as cast, which clears the callback and collapses the checkboxes.
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<TabelaPrecoDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<TabelaPrecoDto>>);
        }

        protected override void ProcessarParametroRetornadoCustom(TabelaPrecoDto dto)
        {
            // Uses the checked tables when any exist, otherwise the single highlighted row, so the
            // callback always receives a list.
            var listaItens = ItensSelecionados.Any() ? ItensSelecionados : new List<TabelaPrecoDto> { Itens.ObterDtoItemSelecionado() };
            // When a callback is present, the base return processing is skipped entirely.
            if (HelperObject.IsNotNull(_selecaoNavigateParameterCallBack))
            {
                _selecaoNavigateParameterCallBack?.CallBack(listaItens);
                return;
            }
            base.ProcessarParametroRetornadoCustom(dto);
        }

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<TabelaPrecoDto>> selecaoNavigateParameterCallBack)
        {
            _selecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
            CheckBoxVisibility = HelperObject.IsNotNull(selecaoNavigateParameterCallBack) ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility CheckBoxVisibility
        {
            get { return GetProperty(() => CheckBoxVisibility); }
            set { SetProperty(() => CheckBoxVisibility, value); }
        }

        private bool PodeSelecionarItem()
        {
            // The space-bar command is enabled only when the list exists and its current row is
            // valid.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        private void SelecionarItem()
        {
            var selecionado = Itens.Selecionado;
            if (HelperObject.IsNull(selecionado))
            {
                return;
            }

            // Marks the highlighted row through its own Selecionar method, then raises the summary
            // text again.
            selecionado.Selecionar();
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        private void SelecionarItem(TabelaPrecoViewModel item)
        {
            if (HelperObject.IsNull(item))
            {
                return;
            }

            // The clicked row becomes the current item, and the summary text is raised again.
            Itens.Selecionado = item;
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        public string InformacaoItensSelecionados
        {
            get
            {
                // Shows nothing for zero or one selected table; three selected tables give "3
                // itens selecionados".
                if (ItensSelecionados.Count() <= 1)
                {
                    return string.Empty;
                }
                return $"{ItensSelecionados.Count()} itens selecionados";
            }
        }

        /// <summary>
        /// Null when the list has not been created yet.
        /// </summary>
        public IEnumerable<TabelaPrecoDto> ItensSelecionados => Itens?.ObterDtoItensSelecionados();

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
    }
}
