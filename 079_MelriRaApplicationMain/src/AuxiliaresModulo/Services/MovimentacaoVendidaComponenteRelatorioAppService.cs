/*
 * Builds a sold-items report for one company that groups sold products and adds component and
 * fuel-dispensing data. Movements and products are filtered as in the other report services, and
 * matching fiscal items are materialized once. Items whose product is a Produto become
 * EstoqueMovimentacao values, which ItemMovimentacaoEstoqueProcessorDto.ProcessarEstoque turns
 * into groups. Each group is summed into one ItemMovimentadoDto and enriched with components and
 * dispensing records. The resulting list then passes through ProcessarEstoque and AgruparEstoque,
 * in that order.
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
    public partial class MovimentacaoVendidaComponenteRelatorioAppService : IMovimentacaoComponenteRelatorioAppService
    {
        #region GerarListagemCupons

        /// <summary>
        /// Runs under the UnitOfWork and Publico attributes and returns one row per group produced
        /// by the stock processor, not one per item.
        /// </summary>
        [UnitOfWork]
        [Publico]
        public MovimentacaosaidaRelatorioDto GerarMovimentacao(RelatorioMovimentacoesFilter filter)
        {
            var movimentacoesRepository = RepositoryFactory.CreateMovimentacoes();

            // Dispensing records are read from this repository after the sold groups are known, so
            // only records tied to those products are fetched.
            var registroAbastecimentoRepository = RepositoryFactory.CreateRegistrosAbastecimento();


            var empresa = RetornarEmpresa(filter.EmpresaReferencia);

            // The caller's Specification is combined with MovimentacaoDeSaida and
            // ImprimirRelatorioMovimentacoes and tested against each movement of the company.
            var movimentacaoEstoque =
                movimentacoesRepository.AsQueryable().Where(
                    i => i.EmpresaReferencia.Equals(empresa.PessoaReferencia) && filter.Specification
                        .SatisfiedBy()
                        .And(MovimentacaoSpecification.MovimentacaoDeSaida(),
                            MovimentacaoSpecification.ImprimirRelatorioMovimentacoes()).IsSatisfiedBy(i));

            var produtosServicos = RepositoryFactory.CreateProdutoServico().MatchAs(ProdutoServicoProjection.ExpandDefaultData(), filter.SpecificationProduto());

            // ToList runs the movement query once here. The join below then works on memory,
            // keeping items that are not cancelled, that move both stock and finance, and whose
            // product is in produtosServicos.
            var listaItens =
                (from m in movimentacaoEstoque
                from i in m.Itens.OfType<IItemDocumentoFiscal>()
                    .Where(
                        i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                             HelperBool.In(i.ProdutoServico.ProdutoServicoReferencia, produtosServicos.Select(x => x.Id).ToArray()))
                select i).ToList();

            // Services drop out at the `ps is Produto` test. Each remaining item yields an
            // EstoqueMovimentacao built from the product's Id, the company Id, its ControleEstoque
            // and its InsumosBase.
            var produtosSelecionados =
                from i in listaItens
                 join ps in produtosServicos on i.ProdutoServico.ProdutoServicoReferencia equals ps.Id
                where ps is Produto
                select new EstoqueMovimentacao(ps.Id, empresa.Id,
                    ps.To<Produto>().ControleEstoque, ps.To<Produto>().InsumosBase);

            var itensVendidos = ItemMovimentacaoEstoqueProcessorDto.ProcessarEstoque(produtosSelecionados);

            // Product references are compared as strings because Abastecimento.IdProduto is
            // matched against ProdutoServicoEmpresaReferencia.ToString().
            var abastecimentos = registroAbastecimentoRepository.AsQueryable().Where(EnumerableExtensions.In(
                x => x.Abastecimento.IdProduto, itensVendidos.Select(x => x.ProdutoServicoEmpresaReferencia.ToString()).ToArray()));
            
            // Each group's Key supplies code, description and unit price. Items in a group with
            // quantities 1, 2 and 2 give Quantidade 5 and QuantidadeMovimentacoes 3. Components
            // are looked up by the first product with the same CodigoInterno and receive the
            // summed quantity, while dispensing records are narrowed to the group's product and
            // receive the unit price.
            var dados = new MovimentacaosaidaRelatorioDto()
            {
                Movimentacoes = itensVendidos
                    .Select(arg => new ItemMovimentadoDto
                    {
                        CodigoInterno = arg.Key.CodigoInterno,
                        Descricao = arg.Key.Descricao,
                        Preco = arg.Key.PrecoUnitario,
                        Quantidade = arg.Sum(x => x.Quantidade),
                        Desconto = arg.Sum(x => x.TotalDesconto),
                        OutrasDespesas = arg.Sum(x => x.TotalOutrasDespesas),
                        Total = arg.Sum(x => x.Total),
                        Estoque =
                            arg.Select(i => i.EstoqueMovimentacao.ProjectedAsDto()).ToList(),
                        Empresa = empresa.Nome,
                        CnpjEmpresa = empresa.CpfCnpjFormatado,
                        Componentes = ObterComponentesItensVendidos(
                            produtosServicos.FirstOrDefault(x => x.CodigoInterno == arg.Key.CodigoInterno),
                            arg.Sum(x => x.Quantidade)),
                        Abastecimentos = ObterAbastecimentosItensVendidos(
                            abastecimentos.Where(x => x.Abastecimento.IdProduto.Equals(arg.Key.ProdutoServicoEmpresaReferencia.ToString())),
                            arg.Key.PrecoUnitario),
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
