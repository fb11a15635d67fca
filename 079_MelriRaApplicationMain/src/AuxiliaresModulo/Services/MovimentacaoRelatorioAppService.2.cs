/*
 * Builds movement report rows by splitting the requested date range into periods, querying each
 * period in parallel with its own composed specification, and merging the per-period lists from a
 * concurrent bag. Each period is read from the repository in pages of 500 until an empty page
 * comes back. After merging, an optional filter keeps only movements whose auxiliary document
 * items all move both stock and finances, and the result is projected into report DTOs. Merged
 * rows have no guaranteed order, because enumerating a ConcurrentBag does not preserve insertion
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        #region Métodos Públicos

        public IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorTipoMovimentacao(
            string pessoaReferencia, CodigoDescricaoDto situacaoMovimentacao,
            CodigoDescricaoDto origemPesquisaMovimentacao, DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity, bool consolidado, string vendedorReferencia,
            int codigoTipoFiltro, int naturezaOperacao,
            bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, string tipoSegmentacaoReferencia,
            bool naoMostrarMovimentacaoItemFinanceiro,
            string numeroFabricacao = null, string informacaoPesquisaCampoPersonalizado = null)
        {
            // An unknown filter code falls back to a Previsao date filter, so the date restriction
            // below is never skipped.
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltro) ?? new Previsao();
            // Each period supplies a start (Item1) and an end (Item2) to the date specification
            // inside the loop.
            var periodos = dataInicial.QuebrarPeriodoEmDias(dataFinal);
            var resultadosParciais = new ConcurrentBag<List<Movimentacao>>();

            // Parallelism is half the processor count with a floor of 2, so 8 cores give 4 workers
            // and 2 cores give 2. Each worker builds its own specification and list, so the bag is
            // the only shared mutable state.
            Parallel.ForEach(periodos, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2) }, (periodo =>
            {
                ISpecification<Movimentacao> specMovimentacao = new TrueSpecification<Movimentacao>();

                // The company specification replaces the always-true one, so a consolidated report
                // spans every company.
                if (!consolidado) specMovimentacao = EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa);

                // Each call wraps the previous specification, adding situation, origin, date range
                // and vendor conditions in that order.
                specMovimentacao = MovimentacaoSpecification.PorVendedor(
                    MovimentacaoSpecification.PorDataHora(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorSituacao(specMovimentacao, situacaoMovimentacao.Codigo), origemPesquisaMovimentacao.Codigo),
                        tipoFiltroData, periodo.Item1, periodo.Item2), vendedorReferencia);

                // The search text is passed without accents and in lower case.
                if (!string.IsNullOrEmpty(informacaoPesquisaCampoPersonalizado)) specMovimentacao = MovimentacaoSpecification.PorInformacaoPesquisa(specMovimentacao, informacaoPesquisaCampoPersonalizado.RemoverAcentos().ToLower());
                if (!string.IsNullOrEmpty(pessoaReferencia)) specMovimentacao = MovimentacaoSpecification.PorPessoa(specMovimentacao, pessoaReferencia);
                if (!string.IsNullOrEmpty(tipoSegmentacaoReferencia))
                {
                    // This person lookup runs once per period, because it sits inside the parallel
                    // body.
                    var pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia));
                    specMovimentacao = MovimentacaoSpecification.PorPessoas(specMovimentacao, pessoas.Select(x => x.Id));
                }
                if (!string.IsNullOrEmpty(numeroFabricacao)) specMovimentacao = MovimentacaoSpecification.PorNumeroFabricacao(specMovimentacao, numeroFabricacao);
                // Zero or negative values mean that no nature-of-operation filter is applied.
                if (naturezaOperacao > 0) specMovimentacao = MovimentacaoSpecification.PorNaturezaOperacao(specMovimentacao, naturezaOperacao);
                if (naoMostrarMovimentacaoItemFinanceiro) specMovimentacao = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(specMovimentacao);

                int skip = 0;
                List<Movimentacao> result;
                var movimentacoes = new List<Movimentacao>();

                // The loop ends only after an empty page. With 1200 matches it reads 500, 500 and
                // 200 rows, then an empty page at skip 1500, for four queries in total.
                do
                {
                    result = _movimentacaoRepositoryRead.FindPaged(specMovimentacao.SatisfiedBy(), skip, 500).ToList();
                    skip += 500;
                    movimentacoes.AddRange(result);
                } while (result.Any());

                // Periods with no matches add nothing to the bag.
                if (movimentacoes.Any()) resultadosParciais.Add(movimentacoes);
            }));

            // The flattening and the optional filter are deferred until ToListEmptyWhenNull
            // enumerates them.
            var resultados = resultadosParciais.SelectMany(x => x);

            // All returns true for an empty sequence, so a movement with no IItemDocumentoAuxiliar
            // items passes this filter.
            if (mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro)
                resultados = resultados.Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => y.OperacaoFiscal.MovimentaEstoque && y.OperacaoFiscal.MovimentaFinanceiro));

            return resultados.ToListEmptyWhenNull().ProjectedAsCollectionMovimentacaoRelatorioBaseDto(1,
                vendedorReferencia);
        }

        /// <summary>
        /// Follows the same period-parallel, paged pattern, with fixed conditions on document type
        /// and situation and an optional recipient state.
        /// </summary>
        public IEnumerable<MovimentacaoRelatorioBaseDto> ObterMovimentacoesPorTipoMovimentacaoComDadosDifal(
            DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto uf,
            IUsuarioIdentity usuarioIdentity, bool consolidado, int codigoTipoFiltro, int naturezaOperacao,
            bool mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro, bool naoMostrarMovimentacaoItemFinanceiro)
        {
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltro) ?? new Previsao();
            var periodos = dataInicial.QuebrarPeriodoEmDias(dataFinal);
            var resultadosParciais = new ConcurrentBag<List<Movimentacao>>();

            Parallel.ForEach(periodos, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(2, Environment.ProcessorCount / 2) }, periodo =>
            {
                ISpecification<Movimentacao> specMovimentacao = new TrueSpecification<Movimentacao>();

                if (!consolidado) specMovimentacao = EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa);

                // Situation is fixed at 2, and the type is restricted to DocumentoFiscalEletronico
                // before the date range is applied.
                specMovimentacao = MovimentacaoSpecification.PorDataHora(
                    MovimentacaoSpecification.PorTipo<DocumentoFiscalEletronico>(
                        MovimentacaoSpecification.PorSituacao(specMovimentacao, 2)),
                    tipoFiltroData, periodo.Item1, periodo.Item2);

                // A state code of 0 leaves the recipient state unrestricted.
                if (uf.Codigo != 0) specMovimentacao = MovimentacaoSpecification.PorUFDestinatario(specMovimentacao, uf.Codigo);
                if (naturezaOperacao > 0) specMovimentacao = MovimentacaoSpecification.PorNaturezaOperacao(specMovimentacao, naturezaOperacao);
                if (naoMostrarMovimentacaoItemFinanceiro)
                    specMovimentacao = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(specMovimentacao);

                var skip = 0;
                List<Movimentacao> result;
                var movimentacoes = new List<Movimentacao>();

                do
                {
                    // The paging loop uses the same 500-row page size and empty-page stop as the
                    // method above.
                    result = _movimentacaoRepositoryRead.FindPaged(specMovimentacao.SatisfiedBy(), skip, 500).ToList();
                    skip += 500;
                    movimentacoes.AddRange(result);
                } while (result.Any());

                if (movimentacoes.Any()) resultadosParciais.Add(movimentacoes);
            });

            var resultados = resultadosParciais.SelectMany(x => x);

            if (mostrarSomenteComOperacaoQueGerouEstoqueEFinanceiro)
                resultados = resultados.Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(y => y.OperacaoFiscal.MovimentaEstoque && y.OperacaoFiscal.MovimentaFinanceiro));

            // No vendor reference is passed to the projection here, unlike the method above.
            return resultados.ToListEmptyWhenNull().ProjectedAsCollectionMovimentacaoRelatorioBaseDto(1, null);
        }

        #endregion
    }
}
