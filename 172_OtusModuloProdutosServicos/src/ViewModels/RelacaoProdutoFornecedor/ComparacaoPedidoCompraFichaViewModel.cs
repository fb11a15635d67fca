/*
 * Shows a list of items compared with a purchase order and prints them as a report preview.
 * Navigation parameters supply both the items and a callback that closing the view runs to return
 * to the caller. The print command is enabled only while the item list has entries.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.Reports;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.RelacaoProdutoFornecedor
{
    public class ComparacaoPedidoCompraFichaViewModel : FichaBase<IEnumerable<ComparacaoPedidoCompraItem>, ComparacaoPedidoCompraItem>
    {
        /// <summary>
        /// Callback taken from the 'VoltarAction' navigation parameter. Closing the view invokes it
        /// so control returns to whoever opened this view.
        /// </summary>
        private Action _voltarAction;
        public ComparacaoPedidoCompraFichaViewModel() : base("Itens comparados com pedido de compra")
        {
            ImprimirCommand = new DevExpress.Mvvm.DelegateCommand(Imprimir, PodeImprimir);
        }

        private void Imprimir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                new ListaItensComparacaoPedidoCompraENota(Itens).Processar().ShowPreviewDialog();
            }
            catch (Exception e)
            {
                // Errors from building or previewing the report are shown to the user instead of
                // escaping the command.
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(e, "", false, false);
            }
            finally
            {
                // Hiding the loader in finally removes it whether the preview opens or building
                // the report throws.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeImprimir() => Itens.Any();

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // When the parameter is missing or not an Action, the field is null, and the
            // null-conditional call in FecharView then skips it.
            _voltarAction = navigationParameters["VoltarAction"] as Action;
            Itens = new List<ComparacaoPedidoCompraItem>();
            Itens = navigationParameters["Itens"] as IEnumerable<ComparacaoPedidoCompraItem>;
        }

        public IEnumerable<ComparacaoPedidoCompraItem> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public override void FecharView()
        {
            // Confirmation is disabled first, so closing goes straight to the back callback and
            // then to the base close.
            DisableConfirmOnClose();
            _voltarAction?.Invoke();
            base.FecharView();
        }

        public ICommand ImprimirCommand { get; set; }
    }
}
