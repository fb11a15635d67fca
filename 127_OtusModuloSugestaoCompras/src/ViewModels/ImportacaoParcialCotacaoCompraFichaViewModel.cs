using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialCotacaoCompraFichaViewModel : FichaBase<SugestoesCompraDto, ImportacaoParcialCotacaoCompraViewModel>
    {
        public SugestoesCompraDto Dto { get; set; }

        /// <summary>
        /// Set by FecharAoRetornar. The next OnParametroInformado reads it and resets it, so only
        /// one return closes the view.
        /// </summary>
        private bool _fecharAoRetornar;

        public ImportacaoParcialCotacaoCompraFichaViewModel() : base("Importação parcial cotação de compra")
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            DisableConfirmOnClose();
        }

        public ICommand GravarCommand { get; set; }

        /// <summary>
        /// Saving stays disabled until a form exists, which happens once products have arrived
        /// through navigation.
        /// </summary>
        private bool PodeGravar() => HelperObject.IsNotNull(Formulario);

        private void Gravar()
        {
            FecharView();
        }

        public override void FecharView()
        {
            DisableConfirmOnClose();
            base.FecharView();
        }

        public void FecharAoRetornar()
        {
            _fecharAoRetornar = true;
        }

        private void FecharViewSeAtiva()
        {
            // With no NavigationService the deferred close does nothing.
            if (HelperObject.IsNull(NavigationService))
            {
                return;
            }

            FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            if (_fecharAoRetornar)
            {
                _fecharAoRetornar = false;
                // BeginInvoke queues the close to run after the current callback returns, rather
                // than closing while that callback is still running.
                Application.Current.Dispatcher.BeginInvoke(new Action(FecharViewSeAtiva));
                return;
            }

            // A missing parameter, or one of another type, gives null. The method then returns and
            // the previous Dto is kept.
            IEnumerable<SugestaoCompraDto> produtos = navigationParameters["ProdutosSelecionados"] as IEnumerable<SugestaoCompraDto>;
            if (produtos == null)
            {
                return;
            }
            Dto = new SugestoesCompraDto { SugestoesCompra = produtos };
            // The form is built only on the first load. A later parameter replaces Dto, but the
            // existing form keeps the DTO it was built with.
            if (Formulario == null)
            {
                CriarFormulario();
            }
        }

        protected override void CriarFormulario()
        {
            Formulario = new ImportacaoParcialCotacaoCompraFormulario(Dto, this);
        }
    }
}
