/*
 * Edit-mode counterpart of the inclusion view model: it passes "Edição: " as the title prefix to
 * the shared base. Saving sends the form DTO to AtualizarAsync and returns the service's result.
 * Unlike inclusion, it reads no extra navigation parameters and notifies no callback.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels {
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Distributed.Wcf.Main.Contracts;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Service.CEST;
    using Otus.Infraestrutura.Interfaces;

    public class ProdutoServicoFichaAtualizarViewModel : ProdutoServicoFichaViewModel {
        private readonly IWService _service;

        public ProdutoServicoFichaAtualizarViewModel(IWService service, ISessao sessao, ICestService cestService, 
            IIMendesClientService iMendesClientService)
            : base("Edição: ", sessao, service, cestService, iMendesClientService) {
        _service = service;
        }

        protected override async Task<ProdutoServicoEmpresaDto> Persistir(IFormularioEntity formulario) {
            return await _service.Canal(
                (IProdutoServicoModuleService service) => service.AtualizarAsync(formulario.ToDto<ProdutoServicoEmpresaDto>()));
        }
    }
}
