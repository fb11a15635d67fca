/*
 * Provides the pre-sale counter form and its tab. The form builds a PreVendaViewModel and hands it
 * delegates for its operations: base-class methods for items, kits, calculation and weighing, and
 * its own methods for pre-sale numbering, number lookup, permission checks and person queries. The
 * view model therefore calls back into the form instead of reaching services itself. Each service
 * call goes through _service.Canal with a contract type, and several block on Task.Result.
 * Construction then registers the tab, sets the operation indicator from the current Dto and
 * subscribes to events.
 */
namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda
{
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Application.Main.Dto.Cadastros.Kits;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Application.Main.Dto.Movimentacoes.Saidas;
    using MelriRa.Application.Main.Dto.Movimentacoes.Saidas.Pagamento;
    using MelriRa.Application.Main.Dto.Movimentacoes.Saidas.PreVendaOperacoes;
    using MelriRa.Distributed.Wcf.Main.Contracts;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.StaticContract;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using Otus.Infraestrutura.Interfaces;
    using Prism.Mvvm;
    using Prism.Regions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public sealed class PreVendaFormulario : MovimentacaoBalcaoFormulario<IMovimentacaoSaidaModuleService, PreVendaViewModel>
    {
        private readonly IWService _service;
        private readonly IAutenticacaoService _autenticacaoService;

        public PreVendaFormulario(
            MovimentacaoDto dto,
            IWService service,
            IAutenticacaoService autenticacaoService,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            IBalancaService balancaService)
            : base(dto, service, autenticacaoService, balancaService, pesquisarProdutoServico, navegarEstoque)
        {
            _service = service;
            _autenticacaoService = autenticacaoService;

            // The base constructor has already set Dto, so the view model starts on the same
            // movement object the form edits later in AtualizarIndicadorOperacao.
            PrincipalViewModel = new PreVendaViewModel(
                Dto,
                pesquisarProdutoServico,
                CriarItem,
                CriarItensKit,
                ObterItemCalculado,
                navegarEstoque,
                PermitirVenderEstoqueSaldoNegativo,
                PermitirVenderAcimaDoLimiteDeDesconto,
                PermitirAlterarItemPreVenda,
                ObterProximoNumeroPreVenda,
                PesquisarPreVendaPorNumero,
                ObterMovimentacaoCalculada,
                ObterPessoaPorId,
                ObterPessoas,
                CapturarPeso);

            AdicionarProjetarAbas(
                new PreVendaAbaViewModel(PrincipalViewModel));

            // Runs once on the incoming Dto; when Dto.IndicadorOperacao is null it changes
            // nothing.
            AtualizarIndicadorOperacao();

            AssinarEventos();
        }

        private void PesquisarPreVendaPorNumero(long numero, Action<MovimentacaoDto> callback)
        {
            // Blocking on Result makes the caller wait for the service reply, so callback runs
            // synchronously on the calling thread.
            var dto = _service.Canal<IPreVendaModuleService, Task<MovimentacaoDto>>(service =>
                service.PesquisarPreVendaAguardandoPorNumeroAsync(numero)).Result;

            callback(dto);
        }

        /// <summary>
        /// Returns the authorization result rather than a bool, leaving the view model to decide
        /// how to act on it.
        /// </summary>
        private AutorizacaoDto PermitirAlterarItemPreVenda() =>
            _autenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirAlterarItemPreVenda>();

        private long ObterProximoNumeroPreVenda() =>
            _service.Canal<IPreVendaModuleService, long>(service =>
                service.ProximoNumeroPreVenda());

        /// <summary>
        /// Starts a blank pre-sale: a DTO carrying only the type is sent to the service to be
        /// filled, and the returned object is loaded into the view model. The "as" cast yields null
        /// if the service returns a MovimentacaoBaseDto that is not a MovimentacaoDto.
        /// </summary>
        public async Task CriarNova()
        {
            var dto = new MovimentacaoBaseDto
            {
                Tipo = TipoMovimentacao.PreVenda
            };

            var movimentacaoBaseDto = await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service =>
                 ((IReferenciaAtualizarService<MovimentacaoBaseDto>)service).AtualizarDtoAsync(dto));

            // Payment state is cleared before the new movement is loaded, so the previous sale's
            // payment panel does not carry over.
            PrincipalViewModel.Pagamento = null;
            PrincipalViewModel.MostrarPainelPagamento = false;

            PrincipalViewModel.AtualizarMovimentacaoDto(movimentacaoBaseDto as MovimentacaoDto);
        }

        /// <summary>
        /// Rules are checked in order, and the first match wins: a null indicator is left as is; a
        /// null-object person gets the non-presential option; a person whose own indicator has a
        /// non-empty description has it copied; a non-foreign person in one of three counter
        /// classifications gets presential; everyone else gets non-presential. Both options use the
        /// enum's numeric value as their description text.
        /// </summary>
        public void AtualizarIndicadorOperacao()
        {
            var indicadorOperacaoPresencial = new CodigoDescricaoDto()
            {
                Codigo = (int)IndicadorOperacao.Presencial,
                Descricao = ((int)IndicadorOperacao.Presencial).ToString()
            };

            var indicadorOperacaoNaoPresencial = new CodigoDescricaoDto()
            {
                Codigo = (int)IndicadorOperacao.PresencialNaoSeAplica,
                Descricao = ((int)IndicadorOperacao.PresencialNaoSeAplica).ToString()
            };

            if (Dto.IndicadorOperacao.IsNull())
                return;

            if (((MovimentacaoBaseDto)Dto).Pessoa.Is<PessoaDtoNull>())
            {
                Dto.IndicadorOperacao = indicadorOperacaoNaoPresencial;
                return;
            }

            if (!((MovimentacaoBaseDto)Dto).Pessoa.IndicadorOperacao.Descricao.IsNullOrEmpty())
            {
                Dto.IndicadorOperacao = ((MovimentacaoBaseDto)Dto).Pessoa.IndicadorOperacao;
                return;
            }

            // IsExactlyObject checks for the exact EstrangeiroDto type. For example, a
            // ClienteConsumidor whose Estrangeiro is exactly an EstrangeiroDto skips this branch
            // and ends up non-presential.
            if (!((MovimentacaoBaseDto)Dto).Pessoa.Estrangeiro.IsExactlyObject<EstrangeiroDto>())
                if (((MovimentacaoBaseDto)Dto).Pessoa.Classificacao.Codigo == (int)ClassificacaoBalcao.UsuarioBalcao ||
                    ((MovimentacaoBaseDto)Dto).Pessoa.Classificacao.Codigo == (int)ClassificacaoBalcao.ClienteConsumidor ||
                    ((MovimentacaoBaseDto)Dto).Pessoa.Classificacao.Codigo == (int)ClassificacaoBalcao.ClienteConsumidorEmpresa)
                {
                    Dto.IndicadorOperacao = indicadorOperacaoPresencial;
                    return;
                }

            Dto.IndicadorOperacao = indicadorOperacaoNaoPresencial;
        }

        /// <summary>
        /// Returns only page 1, capped at 100 active clients, suppliers and carriers matching
        /// filter, so further matches are not returned. Cast throws InvalidCastException if any
        /// list element is not a PessoaDto.
        /// </summary>
        public IEnumerable<PessoaDto> ObterPessoas(string filtro)
        {
            var objetoPesquisaTodos = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    Informacao = filtro,
                    TipoPessoaCadastro = TipoPessoaCadastro.ClientesFornecedoresTransportadores
                },
                Pagina = 1,
                Tamanho = 100
            };

            return _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x =>
                ((IPesquisaAtivosInativosCustom)x).PesquisarAtivosAsync(objetoPesquisaTodos))
                .Result.Lista.Cast<PessoaDto>();
        }
    }

    /// <summary>
    /// Tab wrapper that gives the principal view model its title and shortcut-hint captions.
    /// </summary>
    public class PreVendaAbaViewModel :
        AbaPrincipalViewModelBase
    {
        public PreVendaAbaViewModel(IViewModelPrincipal viewModel)
            : base("PRÉ-VENDA", "F1 - Atalhos", viewModel)
        {

        }
    }
}
