/*
 * Abstract base for product/service edit windows that persist their data. Derived classes supply
 * Persistir for saving. The constructor stores the session, service, CEST and IMendes client
 * dependencies. OnParametroInformado takes the ProdutoServicoViewModel passed in navigation, and
 * CriarFormulario builds a ProdutoServicoFormulario over that view model's Dto with those
 * dependencies.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.Models;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public abstract class ProdutoServicoFichaViewModel : FichaBasePersistir<ProdutoServicoEmpresaDto, ProdutoServicoViewModel>
    {
        private readonly ISessao _sessao;
        private ProdutoServicoViewModel _viewModel;
        private readonly IWService _service;
        private readonly ICestService _cestService;
        private readonly IIMendesClientService _iMendesClientService;

        /// <summary>
        /// Persistir is declared again as abstract, so each concrete window must supply its own
        /// save.
        /// </summary>
        protected abstract override Task<ProdutoServicoEmpresaDto> Persistir(IFormularioEntity formulario);
        protected ProdutoServicoFichaViewModel(string titulo, ISessao sessao, IWService service, ICestService cestService, IIMendesClientService iMendesClientService) : base(titulo)
        {
            _sessao = sessao;
            _service = service;
            _cestService = cestService;
            _iMendesClientService = iMendesClientService;
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The key is the type name "ProdutoServicoViewModel". The field is set before the base
            // handler runs, so it is ready if that handler builds the form. A missing or
            // differently typed entry leaves it null, and CriarFormulario would then fail reading
            // Dto.
            _viewModel = navigationParameters[typeof(ProdutoServicoViewModel).Name] as ProdutoServicoViewModel;
            base.OnParametroInformado(sender, navigationParameters);
        }
        protected override void CriarFormulario()
        {
            Formulario = new ProdutoServicoFormulario(_viewModel.Dto, _sessao, _service, _cestService, _iMendesClientService);
        }
    }
}
