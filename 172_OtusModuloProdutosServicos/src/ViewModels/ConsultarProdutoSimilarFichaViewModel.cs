/*
 * Window for linking a product/service to a similar product. On the first parameter notification
 * it takes a result callback, the product/service and the IMendes API client from the navigation
 * parameters. It wraps the product/service in a new ProdutoVinculado and builds the form. Gravar
 * is enabled only while the form exists and is valid. It turns the form back into a
 * ProdutoVinculado, passes it to the callback and closes the view.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarProdutoSimilarFichaViewModel : FichaBase<ProdutoVinculado, ConsultarProdutoSimilarViewModel>
    {
        private SelecaoNavigateParameterCallBack<ProdutoVinculado> _selecaoNavigateParameterCallBack;
        private ApiIMendesService _apiIMendesService;
        public ConsultarProdutoSimilarFichaViewModel() : base("Vincular com produto similar")
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }
        private bool PodeGravar()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }
        private void Gravar()
        {
            var produtoVinculado = ((ConsultarProdutoSimilarFormulario)Formulario).ToDto<ProdutoVinculado>();
            // The ?. only skips the call when no callback holder was found in the parameters.
            _selecaoNavigateParameterCallBack?.CallBack.Invoke(produtoVinculado);

            FecharView();
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Only the first notification initializes, so later ones keep the same Dto, callback,
            // client and form.
            if (Dto.IsNull())
            {
                // Type.Name of a generic type leaves out its type arguments (for example
                // "SelecaoNavigateParameterCallBack`1"), so this key matches whichever closed form
                // the caller stored. The as-cast gives null unless it is the ProdutoVinculado
                // form.
                _selecaoNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>).Name] as SelecaoNavigateParameterCallBack<ProdutoVinculado>;
                Dto = new ProdutoVinculado()
                {
                    ProdutoServicoEmpresa = navigationParameters["Dto"] as ProdutoServicoEmpresaDto
                };
                _apiIMendesService = navigationParameters["Api"] as ApiIMendesService;

                if (Formulario == null)
                    CriarFormulario();

                // Closing this window does not ask for confirmation.
                DisableConfirmOnClose();
            }
        }

        public SelecaoCommandParameter<ProdutoVinculado> ProdutoServicoCommandParameter { get; set; }

        public ProdutoVinculado Dto { get; set; }
        protected override void CriarFormulario()
        {
            Formulario = new ConsultarProdutoSimilarFormulario(Dto, _apiIMendesService);
        }

        public ICommand GravarCommand { get; set; }
    }
}
