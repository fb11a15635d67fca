/*
 * Backs a simulation screen where the user picks at most LimiteSelecao products, enters an email
 * and two flags, and gets them back as a ConsultaIMendesDto. The three commands receive either the
 * view or the selection list as parameter, and they look up the grid named by NomeGridControl on
 * every call. Only the constructor that takes the products creates these commands. A selection
 * above the limit is trimmed later on the dispatcher, and _ajustandoSelecao stops a second trim
 * from being queued while one is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using System.Windows;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class SimulacaoViewModel : ViewModelDtoBase<IEnumerable<ConsultaProdutoIMendesDto>>
    {
        /// <summary>
        /// The one upper bound on selected rows, used by the select-first command, the trim and the
        /// warning text.
        /// </summary>
        private const int LimiteSelecao = 30;
        /// <summary>
        /// True from the moment a trim is queued until it finishes, so calls to
        /// ValidarLimiteSelecao in between return at once.
        /// </summary>
        private bool _ajustandoSelecao;

        public bool SelecionarPrimeirosTrinta
        {
            get { return GetProperty(() => SelecionarPrimeirosTrinta); }
            set { SetProperty(() => SelecionarPrimeirosTrinta, value); }
        }

        public string Email
        {
            get { return GetProperty(() => Email); }
            set { SetProperty(() => Email, value); }
        }

        public bool FocoNoEmail
        {
            get { return GetProperty(() => FocoNoEmail); }
            set { SetProperty(() => FocoNoEmail, value); }
        }

        
        public bool SubstituicaoTributaria
        {
            get { return GetProperty(() => SubstituicaoTributaria); }
            set { SetProperty(() => SubstituicaoTributaria, value); }
        }

        public bool FabricacaoPropria
        {
            get { return GetProperty(() => FabricacaoPropria); }
            set { SetProperty(() => FabricacaoPropria, value); }
        }

        /// <summary>
        /// Leaves all three commands null; only the constructor below creates them.
        /// </summary>
        public SimulacaoViewModel()
        {
        }

        public SimulacaoViewModel(IEnumerable<ConsultaProdutoIMendesDto> produtos)
            : base(produtos)
        {
            SelecionarPrimeirosTrintaCommand = new DelegateCommand<object>(SelecionarPrimeirosTrintaExecute);
            LimparSelecaoCommand = new DelegateCommand<object>(LimparSelecao);
            ValidarLimiteSelecaoCommand = new DelegateCommand<object>(ValidarLimiteSelecao);
        }

        /// <summary>
        /// Replaces the selection with the first visible rows in the grid's current display order
        /// and stops at LimiteSelecao. With 45 visible rows, rows 0 to 29 are selected; with 12,
        /// all 12 are. Rows for which GetRow returns null are skipped and do not count toward the
        /// limit.
        /// </summary>
        private void SelecionarPrimeirosTrintaExecute(object view)
        {
            var grid = ObterGrid(view as FrameworkElement);
            if (HelperObject.IsNull(grid))
            {
                return;
            }

            grid.SelectedItems.Clear();
            for (var visivel = 0; visivel < grid.VisibleRowCount && grid.SelectedItems.Count < LimiteSelecao; visivel++)
            {
                var dataRow = grid.GetRow(grid.GetRowHandleByVisibleIndex(visivel));
                if (HelperObject.IsNotNull(dataRow))
                {
                    grid.SelectedItems.Add(dataRow);
                }
            }
        }

        /// <summary>
        /// Returns null for a null view, which includes a parameter that is not a FrameworkElement
        /// because callers cast with as. Otherwise it returns the visitor's Property, and every
        /// caller null-checks the result.
        /// </summary>
        private GridControl ObterGrid(FrameworkElement view)
        {
            if (HelperObject.IsNull(view))
            {
                return null;
            }

            var visitor = new FrameworkElementVisitor<GridControl>(NomeGridControl);
            MelriRa.Infrastructure.Crosscutting.Visitor.Visitor.Visit(view, visitor);
            return visitor.Property;
        }

        private void LimparSelecao(object view)
        {
            var grid = ObterGrid(view as FrameworkElement);
            if (HelperObject.IsNull(grid))
            {
                return;
            }

            grid.SelectedItems.Clear();
        }

        /// <summary>
        /// Expects the grid's selected-items list as parameter. Anything that is not an IList, or a
        /// list of LimiteSelecao items or fewer, is left alone.
        /// </summary>
        private void ValidarLimiteSelecao(object parametro)
        {
            if (_ajustandoSelecao)
            {
                return;
            }

            var selecionados = parametro as IList;
            if (HelperObject.IsNull(selecionados) || selecionados.Count <= LimiteSelecao)
            {
                return;
            }

            _ajustandoSelecao = true;



            // The trim runs later on the UI dispatcher rather than inside this call. With 34
            // selected, indices 33 down to 30 are removed, which keeps the first 30 in list order.
            // The limit message is shown after that.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    while (selecionados.Count > LimiteSelecao)
                    {
                        selecionados.RemoveAt(selecionados.Count - 1);
                    }

                    MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(
                        string.Format("Só é possível selecionar até {0} produtos para a simulação.", LimiteSelecao),
                        false, HorizontalAlignment.Center);
                }
                finally
                {
                    // Cleared in finally so that a failure in the removal or the dialog does not
                    // turn off later checks for good.
                    _ajustandoSelecao = false;
                }
            }));

        }

        /// <summary>
        /// Loads nothing; unlike the selection screen, no emitente settings are fetched.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido
        {
            get { return true; }
        }

        #region Commands

        public string NomeGridControl
        {
            get { return "SimulacaoProduto"; }
        }

        /// <summary>
        /// There is no prompt to consult all products, and the limit is not checked again here.
        /// When the grid is missing, the conditional access yields null and ToListEmptyWhenNull
        /// receives that. A null Email is passed through ToStringEmptyWhenNull.
        /// </summary>
        public ConsultaIMendesDto RetornarItensSelecionados(object view)
        {
            var produtosSelecionados =
               ObterGrid(view as FrameworkElement)?.SelectedItems.OfType<ConsultaProdutoIMendesDto>().ToListEmptyWhenNull();

            return new ConsultaIMendesDto
            {
                Email = Email.ToStringEmptyWhenNull(),
                Produtos = produtosSelecionados,
                SubstituicaoTributaria = SubstituicaoTributaria,
                FabricacaoPropria = FabricacaoPropria
            };
        }

        public ICommand SelecionarPrimeirosTrintaCommand { get; set; }
        public ICommand LimparSelecaoCommand { get; set; }
        public ICommand ValidarLimiteSelecaoCommand { get; set; }

        #endregion
    }
}
