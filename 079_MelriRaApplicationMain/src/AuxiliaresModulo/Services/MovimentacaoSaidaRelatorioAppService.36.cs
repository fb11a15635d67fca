/*
 * Helpers for a sales-exit report. They keep caller-owned dictionaries keyed by ObjectId for
 * product/service records and cost-price histories, and they query the read repositories in
 * batches. PorId and ObterHistoricosPrecoCusto build the initial maps. The Adicionar methods
 * extend those maps in place, fetching only keys not already present.
 * RetornarPrecoCustoAnteriorADataMovimentacao reads the history map to find the cost in effect at
 * a given moment. A separate public query lists sales to active clients of a given segmentation
 * type.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.FinanceiroAgg.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Extends the caller's map in place with records fetched in one GetIn query, only for
        /// references the map lacks. Duplicates are collapsed first, so a reference listed three
        /// times and absent from the map is requested once.
        /// </summary>
        private void AdicionarProdutosServicos(IDictionary<ObjectId, ProdutoServicoEmpresa> produtosServicos, IEnumerable<ObjectId> produtosServicosReferencia)
        {
            var produtosServicosReferenciaFiltradas = produtosServicosReferencia
                                                        .Distinct()
                                                        .Where(x => !produtosServicos.ContainsKey(x))
                                                        .ToList();

            // Returning early when every reference is already cached avoids issuing a repository
            // query with an empty key list.
            if (!produtosServicosReferenciaFiltradas.Any())
            {
                return;
            }

            var produtosServicosPesquisados = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtosServicosReferenciaFiltradas);

            foreach (var produtoServico in produtosServicosPesquisados)
            {
                // This guard keeps Add from throwing if the query result contains the same Id more
                // than once.
                if (!produtosServicos.ContainsKey(produtoServico.Id))
                {
                    produtosServicos.Add(produtoServico.Id, produtoServico);
                }
            }
        }

        /// <summary>
        /// Builds a lookup keyed by Id. When several records share an Id, the first one enumerated
        /// is kept and the later ones are ignored.
        /// </summary>
        private static IDictionary<ObjectId, ProdutoServicoEmpresa> PorId(IEnumerable<ProdutoServicoEmpresa> produtosServicos)
        {
            var retorno = new Dictionary<ObjectId, ProdutoServicoEmpresa>();

            foreach (var produtoServico in produtosServicos)
            {
                if (!retorno.ContainsKey(produtoServico.Id))
                {
                    retorno.Add(produtoServico.Id, produtoServico);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Requests cost-price histories for products only. ServicoEmpresa instances and entries
        /// whose Preco is null are filtered out, so their price ids are never requested.
        /// </summary>
        private IDictionary<ObjectId, List<PrecoHistorico>> ObterHistoricosPrecoCusto(IEnumerable<ProdutoServicoEmpresa> produtosServicos)
        {
            return _precoRepositoryRead.ObterPrecosHistorico<ItemPrecoCusto>(produtosServicos
                                                                                .Where(x => !(x is ServicoEmpresa) && (x.Preco != null))
                                                                                .Select(x => x.Preco.Id));
        }

        /// <summary>
        /// Returns null instead of throwing when the reference is not in the map, so callers must
        /// handle a missing record.
        /// </summary>
        private static ProdutoServicoEmpresa ObterProdutoServico(IDictionary<ObjectId, ProdutoServicoEmpresa> produtosServicos, ObjectId produtoServicoReferencia)
        {
            ProdutoServicoEmpresa produtoServico;

            return produtosServicos.TryGetValue(produtoServicoReferencia, out produtoServico) ? produtoServico : null;
        }

        /// <summary>
        /// Follows the same incremental pattern as AdicionarProdutosServicos, but the keys are
        /// price references and the values are cost-price history lists.
        /// </summary>
        private void AdicionarHistoricosPrecoCusto(IDictionary<ObjectId, List<PrecoHistorico>> historicosPrecoCusto, IEnumerable<ObjectId> precosReferencia)
        {
            var precosReferenciaFiltradas = precosReferencia
                                            .Distinct()
                                            .Where(x => !historicosPrecoCusto.ContainsKey(x))
                                            .ToList();

            if (!precosReferenciaFiltradas.Any())
            {
                return;
            }

            var precosPesquisados = _precoRepositoryRead.ObterPrecosHistorico<ItemPrecoCusto>(precosReferenciaFiltradas);

            foreach (var preco in precosPesquisados)
            {
                historicosPrecoCusto.Add(preco.Key, preco.Value);
            }
        }

        /// <summary>
        /// Selects the latest history entry dated at or before dataHora. For example, with entries
        /// on days 1, 60 and 120 priced 10, 12 and 15, a movement on day 100 gets 12.
        /// ToListEmptyWhenNull turns a reference absent from the map into an empty sequence before
        /// filtering.
        /// </summary>
        private static decimal RetornarPrecoCustoAnteriorADataMovimentacao(IDictionary<ObjectId, List<PrecoHistorico>> historicosPrecoCusto, DateTime dataHora, ObjectId precoReferencia)
        {
            List<PrecoHistorico> historicoAtual;
            historicosPrecoCusto.TryGetValue(precoReferencia, out historicoAtual);

            return historicoAtual.ToListEmptyWhenNull().Where(x => x.Data <= dataHora).OrderByDescending(x => x.Data).FirstOrDefault().Preco;
        }

        /// <summary>
        /// First loads active people registered as clients with the given segmentation type. Then
        /// it loads the company's movements matching the specification chain and returns one report
        /// row per movement whose person is one of those clients.
        /// </summary>
        public async Task<IEnumerable<DadosRelatorioVendasPorTipoSegmentacaoDto>> ObterVendasPorTipoSegmentacao(DateTime dataInicial, DateTime dataFinal, int origem, string tipoSegmentacaoReferencia, string idEmpresa)
        {
            var specificationPessoa = PessoaSpecifications.AtivoTipoCadastroETipoSegmentacao(true, tipoSegmentacaoReferencia, TipoPessoaCadastro.Cliente);
            var pessoas = _pessoaRepositoryRead.Find(specificationPessoa);

            // Each specification call wraps the one built inside it. The innermost step selects
            // the company's active movements, narrowed by emission date between dataInicial and
            // dataFinal, then by origem, situation 2 and normal emission purpose.
            var specificationMovimentacao =
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                        MovimentacaoSpecification.PorSituacao(
                            MovimentacaoSpecification.PorOrigem(
                                MovimentacaoSpecification.PorDataEmissao(
                                    EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal),
                            origem),
                        2)));

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specificationMovimentacao);

            var retorno = new List<DadosRelatorioVendasPorTipoSegmentacaoDto>();

            // The client filter runs in memory after both queries, so movements whose
            // PessoaReferencia is not among the loaded clients are left out of the report.
            foreach (var movimentacao in movimentacoes.Where(x => pessoas.Select(y => y.Id).Contains(x.Pessoa.PessoaReferencia)))
            {
                // For Serie and ChaveAcesso, when To returns null the null-conditional access and
                // the ?? fallback yield an empty string instead of failing.
                retorno.Add(new DadosRelatorioVendasPorTipoSegmentacaoDto
                {
                    Origem = movimentacao.Tipo.RetornarDescricaoCurta(),
                    Numero = movimentacao.Numero,
                    Serie = movimentacao.To<Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                    DataEmissao = movimentacao.DataHoraEmissao,
                    ChaveAcesso = movimentacao.To<DocumentoFiscalEletronico>()?.ChaveAcesso.ToStringEmptyWhenNull() ?? string.Empty,
                    PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    TotalMovimentacao = movimentacao.Total
                });
            }

            return retorno;
        }
    }
}
