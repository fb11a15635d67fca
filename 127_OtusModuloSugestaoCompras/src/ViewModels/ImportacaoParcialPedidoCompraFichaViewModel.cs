/*
 * Hosts the partial purchase-order import screen. Navigation hands in the selected suggestion
 * items, which become the Dto. The form is built once from that Dto, with this ficha as its
 * navigation. Saving only closes the view, and close confirmation is turned off both at
 * construction and before every close.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialPedidoCompraFichaViewModel : FichaBase<SugestoesCompraDto, ImportacaoParcialPedidoCompraViewModel>
    {
        public ImportacaoParcialPedidoCompraFichaViewModel() : base("Importação parcial pedido de compra")
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            DisableConfirmOnClose();
        }

        private bool PodeGravar()
        {
            // Saving stays disabled until OnParametroInformado has built the form.
            return HelperObject.IsNotNull(Formulario);
        }

        private void Gravar()
        {
            FecharView();
        }

        public override void FecharView()
        {
            DisableConfirmOnClose();
            base.FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var produtosSelecionados = navigationParameters["ProdutosSelecionados"] as IEnumerable<SugestaoCompraDto>;
            // If the key is missing or holds another type, the current Dto and form are left
            // untouched.
            if (produtosSelecionados == null)
                return;

            Dto = new SugestoesCompraDto
            {
                SugestoesCompra = produtosSelecionados
            };

            // Repeated navigation replaces the Dto, but an existing form keeps the Dto it was
            // built with.
            if (Formulario == null)
                CriarFormulario();
        }

        public SugestoesCompraDto Dto { get; set; }

        protected override void CriarFormulario()
        {
            Formulario = new ImportacaoParcialPedidoCompraFormulario(Dto, this);
        }

        public ICommand GravarCommand { get; set; }
    }
}
