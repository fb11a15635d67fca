/*
 * Builds the selector and filter delegates that a sales-output report uses to pick fiscal items
 * from movements, match them to products, subgroups, brands and compositions, and turn grouped
 * items into report DTOs. Each static method returns a lambda that captures its arguments, so the
 * captured collections are read again each time the delegate runs. The composition path runs in
 * order: items are taken from movements, then paired with their `Composicao` by internal code,
 * then mapped to `ComposicaoVendidaDto`. `ExtrairItemMovimentado` is the only instance method, and
 * it consolidates one group of item rows into an `ItemMovimentadoDto`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        private static Func<SubGrupo, bool> FiltrarSubGrupo(ProdutoServicoEmpresa produtoServico)
        {
            // If `produtoServico` is null, the comparison falls back to `default(ObjectId)` rather
            // than throwing.
            return x => x.Id.Equals(produtoServico?.ProdutoServico.SubGrupoReferencia ?? default(ObjectId));
        }

        private static Func<Marca, bool> FiltrarMarca(Produto produto)
        {
            // Null-propagation covers both a missing product and a missing brand, and either case
            // falls back to `default(ObjectId)`.
            return x => x.Id.Equals(produto?.Marca?.Id ?? default(ObjectId));
        }

        private static Func<Movimentacao, IEnumerable<IItemDocumentoFiscal>> FiltrarItensComposicoes(IEnumerable<ProdutoServicoEmpresa> resultado)
        {
            // Keeps only items that are not cancelled, whose fiscal operation moves both stock and
            // finance, and whose company-product reference is one of the Ids in `resultado`; the
            // Id projection is evaluated again for every item.
            return movimentacao => movimentacao.ItensBase
                                               .OfType<IItemDocumentoFiscal>()
                                               .Where(item => !item.Cancelado &&
                                                              item.OperacaoFiscal.MovimentaEstoque &&
                                                              item.OperacaoFiscal.MovimentaFinanceiro &&
                                                              resultado.Select(produtoServicoEmpresa => produtoServicoEmpresa.Id).Contains(item.ProdutoServicoEmpresaReferencia));
        }

        private static Func<ProdutoServicoEmpresa, bool> FiltrarProdutosServicosEmpresaDosItens(IEnumerable<dynamic> itens)
        {
            // The array of references is rebuilt on each call of the predicate, and each dynamic
            // item must expose an `ObjectId` `ProdutoServicoEmpresaReferencia`.
            return x => x.Id.In(itens.Select(z => (ObjectId)z.ProdutoServicoEmpresaReferencia).ToArray());
        }

        private static Func<dynamic, dynamic> ObterComposicaoDoItem(IEnumerable<ProdutoServicoEmpresa> resultado)
        {
            // Pairs the item with the first entry whose internal code matches; `as` gives a null
            // `composicao` when that product is not a `Composicao`, and a match on code is
            // expected to exist.
            return item => new
            {
                item,
                composicao = resultado.FirstOrDefault(x => x.ProdutoServico.CodigoInterno.Equals((string)item.CodigoInterno)).ProdutoServico as Composicao
            };
        }

        private static Func<dynamic, ComposicaoVendidaDto> MapearComposicaoVendida(IEnumerable<ProdutoServico> componentes)
        {
            // Expects the anonymous `{ item, composicao }` pair built by `ObterComposicaoDoItem`,
            // with a non-null `composicao`; component quantities are per unit of the composition,
            // so 2 per unit with 3 units sold gives 6.
            return itemComposicao => new ComposicaoVendidaDto
            {
                Codigo = itemComposicao.item.CodigoInterno,
                Desconto = itemComposicao.item.TotalDesconto,
                Descricao = itemComposicao.item.Descricao,
                Preco = itemComposicao.item.PrecoUnitario,
                Quantidade = itemComposicao.item.Quantidade,
                Total = itemComposicao.item.Total,
                Compontes = ((Composicao)itemComposicao.composicao).Componentes
                                                                   .Select(componente => new ComponenteVendidoDto
                                                                   {
                                                                       Codigo = componentes.FirstOrDefault(x => x.Id.Equals(componente.ProdutoReferencia))?.CodigoInterno ?? HelperObjectId.ToStringEmptyWhenDefault(componente.ProdutoReferencia),
                                                                       Descricao = componente.ProdutoDescricao,
                                                                       Quantidade = componente.Quantidade * (decimal)itemComposicao.item.Quantidade
                                                                   })
                                                                   .ToList()
            };
        }

        private static Func<Movimentacao, bool> FiltrarMovimentacoesEmpresa(dynamic empresa)
        {
            // `empresa` is dynamic, and its `PessoaReferencia` must be castable to `ObjectId`.
            return m => m.EmpresaReferencia.Equals((ObjectId)empresa.PessoaReferencia);
        }

        private static Func<Movimentacao, IEnumerable<IItemDocumentoFiscal>> FiltrarItensMovimentados(IEnumerable<ProdutoServico> produtosServicos)
        {
            // Unlike `FiltrarItensComposicoes`, this reads `Itens` and matches the item's product
            // reference against `ProdutoServico` Ids rather than company-product Ids.
            return m => m.Itens
                         .OfType<IItemDocumentoFiscal>()
                         .Where(i => !i.Cancelado &&
                                     i.OperacaoFiscal.MovimentaEstoque &&
                                     i.OperacaoFiscal.MovimentaFinanceiro &&
                                     i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray()));
        }

        private Func<IGrouping<dynamic, dynamic>, ItemMovimentadoDto> ExtrairItemMovimentado(dynamic empresa, IEnumerable<ProdutoServico> produtosServicos, List<Estoque> estoques, IEnumerable<RegistroAbastecimento> abastecimentos)
        {
            // The group key must carry `CodigoInterno`, `Descricao`, `PrecoUnitario` and
            // `ProdutoServicoEmpresaReferencia`; two rows with quantities 1.5 and 2 give
            // `Quantidade` 3.5 and `QuantidadeMovimentacoes` 2. `Saldo` comes from the stock tied
            // to the first row's stock movement, or zero if none matches. Refuelling records are
            // matched by the string form of the key's reference, and `ProcessarEstoque` then
            // `AgruparEstoque` run on the finished DTO.
            return grupo => new ItemMovimentadoDto
            {
                CodigoInterno = grupo.Key.CodigoInterno,
                Descricao = grupo.Key.Descricao,
                Preco = grupo.Key.PrecoUnitario,
                Quantidade = grupo.Sum(x => (decimal)x.Quantidade),
                Desconto = grupo.Sum(x => (decimal)x.TotalDesconto),
                AgruparPorValorUnitario = true,
                OutrasDespesas = grupo.Sum(x => (decimal)x.TotalOutrasDespesas),
                Total = grupo.Sum(x => (decimal)x.Total),
                Estoque = grupo.Select(i => EstoqueProjection.ProjectedAsDto((EstoqueMovimentacao)i.EstoqueMovimentacao)).ToList(),
                Saldo = estoques.FirstOrDefault(x => x.Id == (ObjectId?)grupo.FirstOrDefault()?.EstoqueMovimentacao?.Id)
                                ?.QuantidadeSaldo ?? decimal.Zero,
                Empresa = empresa.Nome,
                CnpjEmpresa = empresa.CpfCnpjFormatado,
                Componentes = ObterComponentesItensVendidos(
                    produtosServicos.FirstOrDefault(x => x.CodigoInterno == (string)grupo.Key.CodigoInterno), grupo.Sum(x => (decimal)x.Quantidade)),
                Abastecimentos = ObterAbastecimentosItensVendidos(abastecimentos.Where(x => x.Abastecimento.IdProduto.Equals(((ObjectId)grupo.Key.ProdutoServicoEmpresaReferencia).ToString())), (decimal)grupo.Key.PrecoUnitario),
                QuantidadeMovimentacoes = grupo.Count()
            }.ProcessarEstoque().AgruparEstoque();
        }
    }
}
