/*
 * Edit sheet for one e-commerce sync product. It keeps the IWService from its constructor and,
 * once the base class has built the form, passes it to ProdutoEcommerceFormulario through
 * SetarService.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceFichaViewModel : FichaBaseCallBack<ProdutoSincronizacaoEcommerceDto, ProdutoEcommerceViewModel>
    {
        private readonly IWService _service;

        public ProdutoEcommerceFichaViewModel(IWService service)
        {
            _service = service;
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();

            ((ProdutoEcommerceFormulario) Formulario).SetarService(_service);
        }
    }
}
