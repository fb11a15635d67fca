/*
 * Inclusion-mode form view model for a product/service; it passes "Inclusão: " as the title prefix
 * to the shared base. When navigated to, it picks up an optional selection callback and, if a
 * budget item is supplied, builds a prefilled product DTO and adds it to the parameters before the
 * base handles them. On save, it sends the form DTO to AdicionarAsync and passes the created
 * record to the callback.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels {
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
    using MelriRa.Distributed.Wcf.Main.Contracts;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Service.CEST;
    using Otus.Infraestrutura.Interfaces;
    using Prism.Regions;

    public class ProdutoServicoFichaAdicionarViewModel : ProdutoServicoFichaViewModel {
        private readonly IWService _service;
        /// <summary>
        /// Selection callback read from the navigation parameters; it stays null when none was
        /// passed, and Persistir then skips the notification.
        /// </summary>
        private SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto> _selecaoNavigateParameterCallBack;

        public ProdutoServicoFichaAdicionarViewModel(IWService service, ISessao sessao, ICestService cestService,
            IIMendesClientService iMendesClientService)
            : base("Inclusão: ", sessao, service, cestService, iMendesClientService) {
            _service = service;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters) {
            ProcessarParametroInformadoCadastroRelacaoProdutoFornecedor(navigationParameters);
            // Runs before the base call, so the "ProdutoServicoViewModel" entry that
            // ProcessarItemOrcamentoIndustria may add is already in the parameters the base
            // receives.
            navigationParameters = ProcessarItemOrcamentoIndustria(navigationParameters);
            base.OnParametroInformado(sender, navigationParameters);
        }

        private void ProcessarParametroInformadoCadastroRelacaoProdutoFornecedor(NavigationParameters navigationParameters) {
            // The "as" cast yields null when the value under the callback type's name is not a
            // SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>.
            _selecaoNavigateParameterCallBack =
                navigationParameters[typeof(SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>).Name] as
                    SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>;
        }

        private NavigationParameters ProcessarItemOrcamentoIndustria(NavigationParameters navigationParameters) {
            var itemOrcamento = navigationParameters["ItemOrcamentoIndustriaDto"] as ItemOrcamentoIndustriaDto;
            // No budget item means an ordinary blank inclusion: the parameters go back unchanged.
            if (itemOrcamento.IsNull())
                return navigationParameters;

            _selecaoNavigateParameterCallBack =
                navigationParameters[typeof(SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>).Name] as
                    SelecaoNavigateParameterCallBack<ProdutoServicoEmpresaDto>;

            // ".Result" blocks the calling thread until the service returns the starting DTO that
            // the budget item's values are copied into.
            var dto = _service.Canal(
                (IProdutoServicoModuleService service) => service.ObterDtoAsync()).Result;
            dto.ProdutoServico.Descricao = itemOrcamento.Descricao;
            dto.Preco = new PrecoDto {
                Venda = new PrecoBaseDto {
                    Valor = itemOrcamento.PrecoVenda
                },
                Custo = new PrecoBaseDto {
                    Valor = itemOrcamento.PrecoCusto
                }
            };

            // The budget item's technical sheet keeps its own data but takes Custos and
            // FasesProducaoDto from the service DTO. This must happen before the next step
            // replaces dto.ProdutoEmpresa, whose other fields are not carried over.
            itemOrcamento.FichaTecnica.Custos = dto.ProdutoEmpresa.FichaTecnica.Custos;
            itemOrcamento.FichaTecnica.FasesProducaoDto = dto.ProdutoEmpresa.FichaTecnica.FasesProducaoDto;

            dto.ProdutoEmpresa = new ProdutoEmpresaDto {
                FichaTecnica = itemOrcamento.FichaTecnica
            };
            // A product created from a budget item is always typed as ProdutoEmIndustrializacao.
            dto.ProdutoServico.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.ProdutoEmIndustrializacao;

            navigationParameters.Add("ProdutoServicoViewModel", new ProdutoServicoViewModel(dto));
            return navigationParameters;
        }

        /// <summary>
        /// The callback fires only after AdicionarAsync completes; if the call throws, the
        /// exception propagates and the caller is not notified.
        /// </summary>
        protected override async Task<ProdutoServicoEmpresaDto> Persistir(IFormularioEntity formulario) {
            var novo = await _service.Canal(
                (IProdutoServicoModuleService service) => service.AdicionarAsync(formulario.ToDto<ProdutoServicoEmpresaDto>()));

            _selecaoNavigateParameterCallBack?.CallBack(novo);
            return novo;
        }
    }
}
