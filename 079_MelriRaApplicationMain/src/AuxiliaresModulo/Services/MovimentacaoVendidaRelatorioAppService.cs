/*
 * Builds a sold-items report for one company, summed per group produced by the stock processor.
 * Outbound movements of the company that pass the caller's filters are flattened into fiscal
 * items. Those items are restricted to the filter's products and then turned into
 * EstoqueMovimentacao values for products that are Produto.
 * ItemMovimentacaoEstoqueProcessorDto.ProcessarEstoque groups these values, each group becomes one
 * ItemMovimentadoDto, and the list ends with ProcessarEstoque and AgruparEstoque.
 */
using System;
using System.Linq;

using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.ParametrosSistemas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Unidades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.RelatorioPosicaoEstoque;
using MelriRa.Domain.Core.Attributes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Unidades.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Specifications;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoVendidaRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        #region GerarListagemCupons

        /// <summary>
        /// Runs under the UnitOfWork and Publico attributes and, unlike the component variant,
        /// fills no Componentes or Abastecimentos.
        /// </summary>
        [UnitOfWork]
        [Publico]
        public MovimentacaosaidaRelatorioDto GerarMovimentacao(RelatorioMovimentacoesFilter filter)
        {
            var movimentacoesRepository = RepositoryFactory.CreateMovimentacoes();

            // The company's PessoaReferencia scopes the movements, and its Nome and
            // CpfCnpjFormatado are copied to each row.
            var empresa = RetornarEmpresa(filter.EmpresaReferencia);

            // The caller's Specification is combined with MovimentacaoDeSaida and
            // ImprimirRelatorioMovimentacoes, and each movement of the company must satisfy the
            // combination.
            var movimentacaoEstoque =
                movimentacoesRepository.AsQueryable().Where(
                    i => i.EmpresaReferencia.Equals(empresa.PessoaReferencia) && filter.Specification
                        .SatisfiedBy()
                        .And(MovimentacaoSpecification.MovimentacaoDeSaida(),
                            MovimentacaoSpecification.ImprimirRelatorioMovimentacoes()).IsSatisfiedBy(i));

            // The Ids of these products act as the allow-list for items; if nothing matches, the
            // report is empty.
            var produtosServicos = RepositoryFactory.CreateProdutoServico().MatchAs(ProdutoServicoProjection.ExpandDefaultData(), filter.SpecificationProduto());

            // This query is deferred, so it runs only when produtosSelecionados is enumerated. The
            // trailing from clause emits one row for each product whose Id equals the item's
            // reference.
            var listaItens =
                from m in movimentacaoEstoque
                from i in m.Itens.OfType<IItemDocumentoFiscal>()
                    .Where(
                        i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                             HelperBool.In(i.ProdutoServico.ProdutoServicoReferencia, produtosServicos.Select(x => x.Id).ToArray()))
                from p in produtosServicos.Where(x => x.Id.Equals(i.ProdutoServico.ProdutoServicoReferencia))
                select new
                {
                    // Each row carries the item along with its movement's type and number.
                    Item = i,
                    TipoMovimentacao = m.Tipo,
                    NumeroMovimentacao = m.NumeroMovimentacao
                };

            // Each item's reference is matched back to produtosServicos, and only Produto
            // instances yield an EstoqueMovimentacao built from product Id, company Id,
            // ControleEstoque and InsumosBase.
            var produtosSelecionados =
                from i in listaItens
                from p in (from p in produtosServicos where p.Id.Equals(i.Item.ProdutoServico.ProdutoServicoReferencia) select p.Id)
                join ps in produtosServicos on p equals ps.Id
                where ps is Produto
                select new EstoqueMovimentacao(ps.Id, empresa.Id,
                    ps.To<Produto>().ControleEstoque, ps.To<Produto>().InsumosBase);
            
            // Grouping happens here; the groups' keys and items supply every value read below.
            var itensVendidos = ItemMovimentacaoEstoqueProcessorDto.ProcessarEstoque(produtosSelecionados);

            // A group whose items have quantities 2 and 3 and totals 20 and 30 becomes one row
            // with Quantidade 5, Total 50 and QuantidadeMovimentacoes 2. Preco comes from the
            // key's PrecoUnitario rather than from Total divided by Quantidade.
            var dados = new MovimentacaosaidaRelatorioDto
            {
                Movimentacoes = itensVendidos
                    .Select(
                        arg =>
                            new ItemMovimentadoDto
                            {
                                CodigoInterno = arg.Key.CodigoInterno,
                                Descricao = arg.Key.Descricao,
                                Preco = arg.Key.PrecoUnitario,
                                Quantidade = arg.Sum(x => x.Quantidade),
                                Desconto = arg.Sum(x => x.TotalDesconto),
                                OutrasDespesas = arg.Sum(x => x.TotalOutrasDespesas),
                                Total = arg.Sum(x => x.Total),
                                Estoque =
                                    arg.Select(i => i.EstoqueMovimentacao.ProjectedAsDto())
                                        .ToList(),
                                Empresa = empresa.Nome,
                                CnpjEmpresa = empresa.CpfCnpjFormatado,
                                QuantidadeMovimentacoes = arg.Count()
                            })
                    .ToList()
                    .ProcessarEstoque()
                    .AgruparEstoque()
            };
            // The rows returned are those left after ProcessarEstoque and AgruparEstoque have
            // reworked the materialized list.
            return dados;
        }

        #endregion GerarListagemCupons
    }
}
