/*
 * Read-side repository contract for Movimentacao that extends the generic IRepositoryRead with
 * specification queries, counting, report projections into DTOs, and paged, asynchronous and
 * batched variants. Filters arrive either as ISpecification objects or as LINQ predicates,
 * depending on the method. Several report queries also take an IUsuarioIdentity or an idEmpresa
 * string next to their date range, so callers must supply the user or company context themselves.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq.Extensions;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoRepositoryRead : IRepositoryRead<Movimentacao>
    {
        /// <summary>
        /// Filters by the specification and also restricts the chosen field to the values in
        /// fieldData; TField is fixed by the field expression, so fieldData must hold values of
        /// that same type.
        /// </summary>
        IEnumerable<Movimentacao> GetIn<TField>(ISpecification<Movimentacao> specification, Expression<Func<Movimentacao, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity);
        IEnumerable<Movimentacao> Find(ISpecification<Movimentacao> specification, string informacao);
        long Count(ISpecification<Movimentacao> specification);
        IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> ObterHistoricoMovimentacaoProdutoServicoEmpresaPorPeriodo(ObjectId produtoServicoEmpresaId, DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Two overloads take the movimentacoes as params and return a sequence of Movimentacao;
        /// the second adds an ajustarConta flag, and the first leaves that choice out.
        /// </summary>
        IEnumerable<Movimentacao> PreencherPagamentosRecebimentos(params Movimentacao[] movimentacoes);
        IEnumerable<Movimentacao> PreencherPagamentosRecebimentos(bool ajustarConta, params Movimentacao[] movimentacoes);
        IEnumerable<HistoricoObjetoDto> ObterHistoricoObjeto(string objetoReferencia, FiltroDataHoraDavOs filtroData, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacaoMovimentacao, string tecnicoReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity);
        IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(CodigoDescricaoDto Bico, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto statusDoAbastecimento, IUsuarioIdentity usuarioIdenty);
        IEnumerable<UF> ObterUFsDestinatarioMovimentacao(ISpecification<Movimentacao> specification);
        IEnumerable<RankingMovimentacaoPorProdutoDto> ObterRankingMovimentacoesPorProdutos(TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Asynchronous lookup keyed by abastecimento reference strings rather than by a
        /// specification.
        /// </summary>
        Task<IEnumerable<Movimentacao>> ObterMovimentacoesPorAbastecimentos(IEnumerable<string> abastecimentosReferencia);
        IEnumerable<BalancoAquisicaoMedicamentoParaConferenciaItemDto> ObterItensBalancoAquisicaoMedicamentoParaConferencia(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa);
        IEnumerable<BalancoAquisicaoMedicamentoParaConferenciaItemDto> ObterItensBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa);
        IEnumerable<BalancoAquisicaoMedicamentoLivroDefinitivoItemDto> ObterItensBalancoAquisicaoMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa);
        IEnumerable<BalancoVendaMedicamentoLivroDefinitivoItemDto> ObterItensBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, string idEmpresa);
        IEnumerable<MovimentacaoPendenciaDto> ObterMovimentacaoComPendencias(DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa);
        Task<IEnumerable<Movimentacao>> ObterUltimasMovimentacoes(int quantidadeRegistros, TipoMovimentacao origem, string idEmpresa);
        /// <summary>
        /// The paged queries take a LINQ predicate instead of a specification, with skip giving the
        /// offset and take the page size; FindPagedAsync is the Task-returning twin.
        /// </summary>
        IEnumerable<Movimentacao> FindPaged(Expression<Func<Movimentacao, bool>> filter, int skip, int take);
        Task<IEnumerable<Movimentacao>> FindPagedAsync(Expression<Func<Movimentacao, bool>> filter, int skip, int take);
        /// <summary>
        /// The SemXmlHistoricos queries filter by specification like Find and come in synchronous,
        /// asynchronous and batched forms.
        /// </summary>
        IEnumerable<Movimentacao> FindSemXmlHistoricos(ISpecification<Movimentacao> specification);
        Task<IEnumerable<Movimentacao>> FindSemXmlHistoricosAsync(ISpecification<Movimentacao> specification);
        /// <summary>
        /// Returns the matches as a sequence of lists, each list being one batch whose size is
        /// governed by tamanhoLote.
        /// </summary>
        IEnumerable<List<Movimentacao>> FindSemXmlHistoricosEmLotes(ISpecification<Movimentacao> specification, int tamanhoLote);
        IEnumerable<MovimentacaoSaltoNumeracaoDto> ObterMovimentacaoComSaltoDeNumeracoes(DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa);
    }
}
