/*
 * Drives the screen that links a returned IMendes product to one of the company's own products.
 * Navigation parameters supply the ProdutoDevolvido, a result callback and the API service. The
 * code is searched over WCF. A single match binds at once. Zero or several matches open a product
 * list, and the choice arrives through a callback. Either path sets the product before the form is
 * built. Saving hands the form's data back through the callback and closes the view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using Prism.Regions;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class CorrigirCadastroFichaViewModel : FichaBase<ProdutoDevolvido, CorrigirCadastroViewModel>
    {
        /// <summary>
        /// Set from the navigation parameters; it can be null, in which case Gravar skips the
        /// callback.
        /// </summary>
        private SelecaoNavigateParameterCallBack<ProdutoDevolvido> _selecaoNavigateParameterCallBack;
        private ApiIMendesService _apiIMendesService;
        
        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }
        public ProdutoDevolvido Dto { get; set; }
        public ICommand GravarCommand { get; set; }
        
        public CorrigirCadastroFichaViewModel()
            : base("Corrigir cadastro do produto devolvido")
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        /// <summary>
        /// Enables saving only when a form exists and reports itself valid.
        /// </summary>
        private bool PodeGravar()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private void Gravar()
        {
            var ficha = ((CorrigirCadastroFormulario)Formulario).ToDto<ProdutoDevolvido>();
            // The caller receives a new ProdutoDevolvido built from the form, not the Dto instance
            // that was passed in.
            _selecaoNavigateParameterCallBack?.CallBack(ficha);
            FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Once Dto is set, later parameter deliveries are ignored, so the search runs only
            // once.
            if (!Dto.IsNull())
                return;

            _selecaoNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<ProdutoDevolvido>).Name] as SelecaoNavigateParameterCallBack<ProdutoDevolvido>;
            Dto = navigationParameters["Dto"] as ProdutoDevolvido;
            _apiIMendesService = navigationParameters["Api"] as ApiIMendesService;

            var service = DadosSistema.GetService();
            // One query matches the code as an internal code, a barcode or an IMendes code.
            IEnumerable<ProdutoServicoEmpresaDto> resultado = service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(x => x.ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(Dto.Codigo));

            // A second search, with CopiarTextoDaDireitaParaEsquerda(13) applied to the code, runs
            // when the first returns null, or returns nothing for a 14-character code. For
            // example, a 14-character code with no match is searched again.
            if (resultado.IsNull() || (resultado.Any() == false && Dto.Codigo.Length == 14)) // Sistemas somente pegam 13 dígitos
            {
                resultado = service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(x => x.ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(Dto.Codigo.CopiarTextoDaDireitaParaEsquerda(13)));
            }

            ProcessarRetornoPesquisa(resultado, Dto.Codigo);
        }

        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var produtoServicoPesquisado = resultado.ToListEmptyWhenNull();
            // Exactly one match is linked without asking the user.
            if (produtoServicoPesquisado.Count == 1)
            {
                Dto.SetarProdutoServicoEmpresa(produtoServicoPesquisado.FirstOrDefault());

                if (Formulario.IsNull())
                    CriarFormulario();

                DisableConfirmOnClose();
            }
            else
            {
                // Zero or several matches lead here; the user picks from ProdutoServicoListaView,
                // which is opened with the searched code.
                DialogoFactory.MostrarDialogoConfirma("Indique qual produto do seu cadastro condiz com o retornado no histórico");
                // The result comes back through CallbackSelecaoProdutoServicoCommandParameter.
                ProdutoServicoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", CallbackSelecaoProdutoServicoCommandParameter, true);
                ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
                Navegar(ProdutoServicoCommandParameter);
            }
        }

        /// <summary>
        /// Does the same as the single-match branch: it sets the product, builds the form once, and
        /// turns off the close confirmation.
        /// </summary>
        protected void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            Dto.SetarProdutoServicoEmpresa(produtoServico);
            if(Formulario.IsNull())
                CriarFormulario();

            DisableConfirmOnClose();
        }
        
        /// <summary>
        /// Relies on Dto already being set, so it is called only after the product has been linked.
        /// </summary>
        protected override void CriarFormulario()
        {
            Formulario = new CorrigirCadastroFormulario(Dto, _apiIMendesService);
        }
    }
}
