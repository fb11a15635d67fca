/*
 * Declares the application-service contract for per-company product and service records. It
 * inherits the generic add, update, reference lookup and reference refresh contracts for
 * ProdutoServicoEmpresaDto. It then adds searching, price calculation and update, stock
 * adjustment, raw-material costs, identifier lookups and listings built for export. Most members
 * take an IUsuarioIdentity, so the caller's identity is passed on each call; a few take only ids,
 * DTOs or a plain user name string. Synchronous and Task-returning members are mixed, so callers
 * must await only the ones that return Task.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    /// <summary>
    /// Because IReferenciaEmpresaAppService and IReferenciaAtualizarEmpresaAppService are both
    /// inherited, an implementer must also supply ObterDto(IUsuarioIdentity) and
    /// AtualizarDto(IUsuarioIdentity, ProdutoServicoEmpresaDto), besides the add and update
    /// members.
    /// </summary>
    public interface IProdutoServicoAppService : IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Active and inactive records are searched through two methods with the same signature,
        /// and each returns one page as a PaginaEntityDto.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns per-item price changes for a filter, as AlteracaoPrecoItemDto values.
        /// </summary>
        Task<IEnumerable<AlteracaoPrecoItemDto>> CalcularPreco(FiltroAlteracaoDto filtroAlteracaoDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Applies the same FiltroAlteracaoDto as CalcularPreco, but to an explicit array of ids,
        /// and returns full product DTOs instead.
        /// </summary>
        Task<IEnumerable<ProdutoServicoEmpresaDto>> CalcularPrecoPorProdutoEmpresa(string[] idProdutoServicoEmpresa, FiltroAlteracaoDto filtroAlteracaoDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Synchronous and void, so a failure can only surface as an exception and the caller gets
        /// nothing back describing what was saved.
        /// </summary>
        void AtualizarPrecos(IEnumerable<PrecoDto> listaPrecoDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns a single DTO for the given string.
        /// </summary>
        ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaPorIdentificador(string informacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns a sequence for the same kind of input string as the lookup above, so callers
        /// must handle zero or several matches.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(string informacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns nothing and takes no user identity, so an invalid identifier can only be
        /// reported by throwing.
        /// </summary>
        void ValidarIdentificador(string idProdutoServico, string identificador);

        /// <summary>
        /// This and the next two listings share the same parameters: the caller's identity and a
        /// price-table id given as a string.
        /// </summary>
        IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> ObterProdutoServicoEmpresaPesaveis(IUsuarioIdentity usuarioIdentity, string idTabelaPreco);

        IEnumerable<ProdutoTerminalConsultaDto> ObterProdutoServicoEmpresaTerminalConsulta(IUsuarioIdentity usuarioIdentity, string idTabelaPreco);

        IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto> ObterProdutoServicoEmpresaEtiquetas(IUsuarioIdentity usuarioIdentity, string idTabelaPreco);

        ProdutoServicoEmpresaOutrasInformacoesDto ObterOutrasInformacoes(ProdutoServicoEmpresaDto produtoServicoEmpresaDto);

        /// <summary>
        /// Both history queries are bounded by a DateTime start and end. This one is keyed by a
        /// product DTO; the next is keyed by a stock reference string.
        /// </summary>
        IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> ObterHistoricosMovimentacaoProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, DateTime dataInicial, DateTime dataFinal);

        IEnumerable<HistoricoEstoqueMovimentacaoDto> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, DateTime dataInicial, DateTime dataFinal);

        Task<IEnumerable<string>> ObterPrecosEPharma(string idEmpresa);

        /// <summary>
        /// Takes the user as a plain name string, whereas AjustarEstoqueGrade below takes a full
        /// IUsuarioIdentity and an EstoqueDto grade.
        /// </summary>
        void AjustarEstoque(string idProdutoEmpresa, decimal quantidade, string nomeUsuario);

        void AjustarEstoqueGrade(string idProdutoEmpresa, EstoqueDto grade, IUsuarioIdentity usuario);

        /// <summary>
        /// Read and save counterparts for the same SaldoIcmsStRetidoDto. Reading is keyed by a
        /// product reference string and needs no user identity.
        /// </summary>
        Task<SaldoIcmsStRetidoDto> ObterSaldoIcmsStRetido(string produtoEmpresaReferencia);

        Task SalvarSaldoIcmsStRetido(SaldoIcmsStRetidoDto dto, IUsuarioIdentity usuarioIdentity);

        IEnumerable<MateriaPrimaCustoDto> ObterCustosMateriasPrimas(IEnumerable<string> materiasPrimas, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a single product reference and returns the product DTO.
        /// </summary>
        ProdutoServicoEmpresaDto AtualizarCustosMateriasPrimas(string produtoEmpresaReferencia);

        /// <summary>
        /// Takes a list of product references, origin and destination raw-material DTOs and a
        /// quantity, and returns a sequence of product DTOs.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresaDto> AtualizarMateriasPrimas(List<string> produtosEmpresaReferencia, ProdutoServicoEmpresaDto materiaPrimaOrigem,
            ProdutoServicoEmpresaDto materiaPrimaDestino, decimal quantidade, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The only price listing here that wraps its result in ApiData.
        /// </summary>
        Task<ApiData<IEnumerable<PrecoDto>>> ObterPrecos(IUsuarioIdentity usuarioIdentity);

        IEnumerable<Application.Main.Dto.Cadastros.ConsultasProduto.ConsultaProdutoDto> ObterConsultasProduto(IUsuarioIdentity usuarioIdentity);

        IEnumerable<Application.Main.Dto.Cadastros.ConsultasProduto.ConsultaProdutoIMendesDto> ObterConsultasProdutoIMendes(IUsuarioIdentity usuarioIdentity);

        IEnumerable<Application.Main.Dto.Cadastros.ConsultasProduto.ConsultaProdutoIMendesDto> ObterProdutosSimulacaoIMendes(IUsuarioIdentity usuarioIdentity);

        IEnumerable<Infrastructure.Crosscutting.Dto.ProdutoSimulacaoTributacaoDto> ObterProdutosSimulacaoTributacao(IUsuarioIdentity usuarioIdentity, IEnumerable<string> idsProdutoEmpresa);

        /// <summary>
        /// Both lookups use params arrays, so callers may pass one id, several ids or an existing
        /// array. This one matches company-record ids;
        /// ObterProdutoServicoEmpresaPorIdProdutoServico matches product ids.
        /// </summary>
        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorId(IUsuarioIdentity usuarioIdentity, params string[] produtoServicoEmpresaId);

        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(string informacao, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// One of two ways to get a DTO with its lists filled. This one takes an already loaded DTO
        /// synchronously; the next loads by id asynchronously.
        /// </summary>
        ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaListasPreenchidas(ProdutoServicoEmpresaDto dto, IUsuarioIdentity usuarioIdentity);

        Task<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaListasPreenchidasPorId(string idProdutoServicoEmpresa, IUsuarioIdentity usuarioIdentity);

        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdProdutoServico(IUsuarioIdentity usuarioIdentity, params string[] produtoServicoId);

        IEnumerable<ProdutoServicoImagemDto> ObterImagens(IEnumerable<string> idsProdutosServicos);

        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidos(string produtoEmpresaReferencia);

        IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidosPorMateriaPrima(string produtoEmpresaReferencia, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Returns a dictionary keyed by string rather than a sequence. Ids are passed as a params
        /// array.
        /// </summary>
        Dictionary<string, Application.Main.Dto.Cadastros.TributacoesEstadual.TributacaoEstadualDto> ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(IUsuarioIdentity usuarioIdentity, params string[] idsProdutosServicos);

        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
    }
}
