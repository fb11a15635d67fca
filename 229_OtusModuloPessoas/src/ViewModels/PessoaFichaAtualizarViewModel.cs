/*
 * Updates an existing person record with the same flow as the add view. The PessoaViewModel
 * arrives as a navigation parameter and is kept in a field. CriarFormulario then builds a
 * PessoaFormulario from its Dto, the injected services, the inherited Service and this view model.
 * Only the base class, FichaBaseAtualizar instead of FichaBaseAdicionar, distinguishes it.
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
    public class PessoaFichaAtualizarViewModel : Infraestrutura.ViewModels.FichaBaseAtualizar<PessoaDto, PessoaViewModel, IPessoaModuleService>
    {
        /// <summary>
        /// Holds the record being edited; null before parameters arrive or when the parameter is
        /// absent or of another type.
        /// </summary>
        private PessoaViewModel _viewModel;
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IModuleManager _moduleManager;

        public PessoaFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService, IImpressoraNaoFiscalService impressoraNaoFiscalService, IModuleManager moduleManager) : base(service)
        {
            _autenticacaoService = autenticacaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _moduleManager = moduleManager;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The key is typeof(PessoaViewModel).Name, so renaming the class changes the key the
            // caller must use.
            _viewModel = navigationParameters[typeof(PessoaViewModel).Name] as PessoaViewModel;

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // Uses the Dto of the navigated view model, so the form is built from the record
            // passed in navigation.
            Formulario = new PessoaFormulario(_viewModel.Dto, _autenticacaoService, Service, _impressoraNaoFiscalService, _moduleManager, this);
        }
    }
}
