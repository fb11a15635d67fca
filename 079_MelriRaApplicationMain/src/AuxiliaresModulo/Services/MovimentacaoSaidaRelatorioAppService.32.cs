/*
 * Builds sales report rows for the products of a promotion and fills in product subgroup and
 * manufacturer code on report items. ObterItensVendidosPorPromocao turns the promotion's price
 * references into product-company ids. It filters movements by company scope, situation, seller,
 * those products, origin and a date range, then groups the qualifying item lines by internal code
 * and description with summed values. PreencherSubgrupos is a separate enrichment step that
 * batch-loads the product-company records and their subgroups once, then matches each given item
 * in memory. Both use repositories held as fields of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Items are updated in place, and result is enumerated more than once here, so it must
        /// yield the same objects each time or the assignments are lost.
        /// </summary>
        private void PreencherSubgrupos(IEnumerable<ItemMovimentadoDto> result)
        {
            // Distinct keeps one id per product even when many items share it, so the batch query
            // below asks for each record once.
            var listaEmpresasReferencias = result.Select(x => x.ProdutoServicoEmpresaReferencia).Distinct();
            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, listaEmpresasReferencias.Select(x => HelperObjectId.TryParseReferencia(x)));
            // Subgroups are loaded in one batch for all found products instead of one query per
            // item inside the loop.
            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produtos.Select(p => p.ProdutoServico.SubGrupoReferencia));

            foreach (var item in result)
            {
                // The reference is parsed the same way as in the batch query so it compares
                // against the loaded Id.
                var produtoEncontrado = produtos.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(item.ProdutoServicoEmpresaReferencia)));
                // Items whose product was not loaded keep whatever Subgrupo and CodigoFabricante
                // they already had.
                if (produtoEncontrado.IsNull())
                    continue;

                // A missing subgroup and a null description both end as an empty string.
                item.Subgrupo = subGrupos.FirstOrDefault(x => x.Id.Equals(produtoEncontrado.ProdutoServico.SubGrupoReferencia))?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
                // When To<Produto>() gives null, the manufacturer code becomes an empty string.
                item.CodigoFabricante = produtoEncontrado.ProdutoServico.To<Produto>()?.CodigoFabricante.ToStringEmptyWhenNull() ?? string.Empty;
            }
        }

        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosPorPromocao(DateTime dataInicial, DateTime dataFinal, string promocaoReferencia, string vendedorReferencia, bool consolidado, int tipoFiltroData, int codigoOrigem, int situacao, IUsuarioIdentity usuarioIdentity)
        {
            var promocao = _promocaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(promocaoReferencia));
            // These product-company ids drive both the movement query filter and the per-line
            // filter further down.
            var produtos = _produtoServicoEmpresaRepositoryRead.ObterIdsProdutoServicoEmpresaPorPrecoReferencia(promocao.Itens.Select(x => x.PrecoReferencia));

            // Specifications wrap from the inside out. The base filter takes active movements of
            // all companies when consolidado, otherwise only those of the user's company.
            // Situation, seller, the promotion's product ids and origin are then layered on top.
            var spec =
                MovimentacaoSpecification.PorOrigem(
                    MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                        MovimentacaoSpecification.PorVendedor(
                            MovimentacaoSpecification.PorSituacao(
                                consolidado ? EntitySpecification<Movimentacao>.Ativo() : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                , situacao), vendedorReferencia), produtos.ToArray())
                    , codigoOrigem);

            // Only the value 1 selects the forecast date. Any other value, including 0, filters by
            // emission date.
            if (tipoFiltroData == 1)
                spec = MovimentacaoSpecification.PorDataHoraPrevisao(spec, dataInicial, dataFinal);
            else
                spec = MovimentacaoSpecification.PorDataHoraEmissao(spec, dataInicial, dataFinal);

            var movimentacoes = _movimentacaoRepositoryRead.Find(spec);
            // One entry per company person reference. Last() of each group supplies the displayed
            // document and name, so if these differ across movements, the last movement in the
            // group wins.
            var result = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia })
                                      .Select(x => new { Documento = x.Last().Empresa.CpfCnpjFormatado, Nome = x.Last().Empresa.Nome, Referencia = x.Key.PessoaReferencia })
                                      .ToListEmptyWhenNull();

            var itensVendidos = new List<ItemMovimentadoDto>();

            result.ForEach(empresa =>
            {
                // A line counts only when it is not cancelled, its fiscal operation moves both
                // stock and finance, and its product is in the promotion list. Grouping by code
                // and description merges lines, e.g. two lines of code 10 with quantities 2 and 3
                // give one group whose Quantidade sums to 5.
                var itens = movimentacoes.Where(m => m.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(i =>
                                                !i.Cancelado &&
                                                i.OperacaoFiscal.MovimentaEstoque &&
                                                i.OperacaoFiscal.MovimentaFinanceiro &&
                                                i.ProdutoServicoEmpresaReferencia.In(produtos.ToArray())).Any())
                                                .SelectMany(m => m.Itens.OfType<IItemDocumentoAuxiliarProduto>().Where(i =>
                                                !i.Cancelado &&
                                                i.OperacaoFiscal.MovimentaEstoque &&
                                                i.OperacaoFiscal.MovimentaFinanceiro &&
                                                i.ProdutoServicoEmpresaReferencia.In(produtos.ToArray())))
                                                .Select(item => new
                                                {
                                                    item.ProdutoServico.CodigoInterno,
                                                    item.ProdutoServico.Descricao,
                                                    item.Quantidade,
                                                    item.PrecoUnitario,
                                                    item.TotalDesconto,
                                                    item.Total,
                                                    item.EstoqueMovimentacao,
                                                    item.TotalOutrasDespesas
                                                })
                                                .GroupBy(x => new { x.CodigoInterno, x.Descricao });

                // Each product group becomes one DTO stamped with the current company entry's
                // document, name and reference. Its numeric fields are sums over the group's
                // lines.
                itensVendidos.AddRange(itens.Select(item => new ItemMovimentadoDto
                {
                    Documento = empresa.Documento,
                    Empresa = empresa.Nome,
                    EstoqueMovimentacao = item.Sum(i => i.EstoqueMovimentacao),
                    CodigoInterno = item.Key.CodigoInterno,
                    Descricao = item.Key.Descricao,
                    PrecoMedioUnitario = item.Sum(i => i.PrecoUnitario),
                    TotalDesconto = item.Sum(i => i.TotalDesconto),
                    Total = item.Sum(i => i.Total),
                    TotalOutrasDespesas = item.Sum(i => i.TotalOutrasDespesas),
                    Quantidade = item.Sum(i => i.Quantidade),
                    EmpresaReferencia = empresa.Referencia.ToString(),
                }));
            });

            // The rows are already materialized in a list, so callers get no deferred query.
            return itensVendidos;
        }
    }
}
