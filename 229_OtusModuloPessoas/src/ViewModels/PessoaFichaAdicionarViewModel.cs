/*
 * Adds a person record through a form. The view model reads the PessoaViewModel passed in the
 * navigation parameters. When the form is built, it wraps that view model's Dto in a
 * PessoaFormulario, together with the authentication, printer and module services, the inherited
 * Service and the view model itself. OnParametroInformado must have stored that view model before
 * CriarFormulario runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;
using Prism.Modularity;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class PessoaFichaAdicionarViewModel : Infraestrutura.ViewModels.FichaBaseAdicionar<PessoaDto, PessoaViewModel, IPessoaModuleService>
    {
        /// <summary>
        /// Null until OnParametroInformado runs, and stays null if the parameter is missing or is
        /// not a PessoaViewModel.
        /// </summary>
        private PessoaViewModel _viewModel;
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IModuleManager _moduleManager;

        /// <summary>
        /// service goes only to the base constructor; the form later reaches it through the
        /// inherited Service property.
        /// </summary>
        public PessoaFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService, IImpressoraNaoFiscalService impressoraNaoFiscalService, IModuleManager moduleManager)
            : base(service)
        {
            _autenticacaoService = autenticacaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _moduleManager = moduleManager;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The lookup key is the type name, so the caller must register the object under
            // "PessoaViewModel"; the as cast yields null rather than throwing on a mismatched
            // type.
            _viewModel = navigationParameters[typeof(PessoaViewModel).Name] as PessoaViewModel;

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // Dereferences _viewModel, so it depends on the parameter having been read first.
            Formulario = new PessoaFormulario(_viewModel.Dto, _autenticacaoService, Service, _impressoraNaoFiscalService, _moduleManager, this);
        }
    }
}
