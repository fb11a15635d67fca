/*
 * Builds a report of items moved in fiscal movements for one search origin, totalled per company
 * and per product at each unit price. A movement specification is assembled step by step from the
 * parameters and run as a single repository query. The results are grouped by company, and each
 * company's items are filtered by the stock and financial flags of their fiscal operation.
 * Surviving items are summed per product and price, then enriched with subgroup, brand, weight and
 * cost data loaded in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        public IEnumerable<ItensMovimentadosPorOrigemDto> ObterItensMovimentadosPorOrigem(bool consolidado, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacaoDto, CodigoDescricaoDto origemDto, CodigoDescricaoDto tributacaoDto, int naturezaOperacao, int precoCusto, bool mostrarSomenteComOperacaoQueGerouEstoque, bool mostrarSomenteComOperacaoQueGerouFinanceiro, string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // When consolidado is true, active movements of every company are searched; otherwise
            // only those of the user's company are searched. Both cases also filter by the
            // requested situation code.
            var specification = consolidado ? MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.Ativo(), situacaoDto.Codigo) :
                MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), situacaoDto.Codigo);

            var origem = OrigensPesquisaMovimentacao.Dados.FirstOrDefault(x => x.Codigo == origemDto.Codigo);

            // Purchase origins are filtered by entry/exit date-time, and every other origin by
            // emission date, both over the same dataInicial..dataFinal range.
            specification = origem is Compra ? MovimentacaoSpecification.PorDataHoraEntradaSaida(specification, dataInicial, dataFinal) :
                MovimentacaoSpecification.PorDataEmissao(specification, dataInicial, dataFinal);

            // Zero or a negative value means no nature-of-operation filter is applied.
            if (naturezaOperacao > 0) specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, naturezaOperacao);

            specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(specification);

            // This is the only movement query; the origin code and the normal-emission-purpose
            // filters are added on top of everything built above.
            var movimentacoes = _movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorFinalidadeEmissaoNormal(MovimentacaoSpecification.PorOrigem(specification, origem.Codigo))
                );

            // One entry per distinct company reference; the CNPJ and name shown are taken from the
            // last movement in that company's group.
            var empresas = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new
            {
                Cnpj = x.Last().Empresa.CpfCnpjFormatado,
                Nome = x.Last().Empresa.Nome,
                Referencia = x.Key.PessoaReferencia
            }).ToListEmptyWhenNull();

            var itens = new List<ItensMovimentadosPorOrigemDto>();
            foreach (var empresa in empresas)
            {
                // Items come from the per-movement overload of this method, which receives
                // tributacaoDto. An empty produtoServicoReferencia keeps every item; otherwise
                // only items of that company product reference remain.
                var items = movimentacoes
                    .Where(movimentacao => movimentacao.Empresa.PessoaReferencia.Equals(empresa.Referencia))
                    .SelectMany(movimentacao => HelperString.IsNullOrEmpty(produtoServicoReferencia) ?
                    ObterItensMovimentadosPorOrigem(tributacaoDto, movimentacao) :
                    ObterItensMovimentadosPorOrigem(tributacaoDto, movimentacao).Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoReferencia)));

                var itensFinalOrigem = new List<ItemDto>();

                // Each flag combination keeps exactly one class of operation and the classes do
                // not overlap. With both flags true, only items whose operation moves stock and
                // finance are kept; with both false, only items whose operation moves neither are
                // kept.
                if (mostrarSomenteComOperacaoQueGerouFinanceiro && mostrarSomenteComOperacaoQueGerouEstoque)
                    itensFinalOrigem.AddRange(items.Where(x => x.OperacaoFiscal.MovimentaFinanceiro && x.OperacaoFiscal.MovimentaEstoque));
                else if (mostrarSomenteComOperacaoQueGerouFinanceiro)
                    itensFinalOrigem.AddRange(items.Where(x => x.OperacaoFiscal.MovimentaFinanceiro && !x.OperacaoFiscal.MovimentaEstoque));
                else if (mostrarSomenteComOperacaoQueGerouEstoque)
                    itensFinalOrigem.AddRange(items.Where(x => !x.OperacaoFiscal.MovimentaFinanceiro && x.OperacaoFiscal.MovimentaEstoque));
                else
                    itensFinalOrigem.AddRange(items.Where(x => !x.OperacaoFiscal.MovimentaFinanceiro && !x.OperacaoFiscal.MovimentaEstoque));
                
                // The grouping key includes the unit price and unit, so one product sold at 10.00
                // and at 12.00 gives two rows. Quantity and total are rounded to 4 decimals and
                // discount to 6, while the partial-import quantities are summed without rounding;
                // for example, quantities 1.5 and 2.25 at the same price give a Quantidade of
                // 3.75.
                var produtosServicosIntermediario = itensFinalOrigem.Select(item => new { item.ProdutoServico.Id, Codigo = item.ProdutoServico.CodigoInterno, item.ProdutoServico.Descricao, item.ProdutoServico.UnidadeMedida.Sigla, item.Quantidade, item.PrecoUnitario, item.TotalDesconto, item.Total, item.QuantidadeImportadaImportacaoParcial, item.QuantidadeRestanteImportacaoParcial })
                .GroupBy(g => new { g.Id, g.Codigo, g.Descricao, Preco = g.PrecoUnitario, Unidade = g.Sigla })
                .Select(item => new { item.Key.Id, item.Key.Codigo, item.Key.Descricao, item.Key.Preco, item.Key.Unidade, Quantidade = Math.Round(item.Sum(s => s.Quantidade), 4), Desconto = Math.Round(item.Sum(s => s.TotalDesconto), 6), Total = Math.Round(item.Sum(s => s.Total), 4), empresa.Nome, CpfCnpjFormatado = empresa.Cnpj, QuantidadeImportadaImportacaoParcial = item.Sum(s => s.QuantidadeImportadaImportacaoParcial), QuantidadeRestanteImportacaoParcial = item.Sum(s => s.QuantidadeRestanteImportacaoParcial) })
                .ToListEmptyWhenNull();

                // Company product records for all grouped rows are loaded in one query, using the
                // references parsed from the row Ids.
                var produtosServicos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, produtosServicosIntermediario.Select(x => x.Id.TryParseReferencia()));

                // Subgroups are loaded in one batch from the subgroup references of the loaded
                // products.
                var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produtosServicos.Select(p => p.ProdutoServico.SubGrupoReferencia));

                // Only ProdutoEmpresa records carry a Produto with a brand, so service records
                // contribute no brand ids.
                var produtosServicosPorMarca = produtosServicos.OfType<ProdutoEmpresa>();

                var marcas = _marcaRepositoryRead.GetIn(x => x.Id, produtosServicosPorMarca.Select(p => p.Produto.Marca?.Id));

                // Each Select wraps the previous result. In the final step, a.a.a.a.item is the
                // grouped row, a.a.a.a.produtoServico is the matched company record, a.a.a.grupo
                // is its subgroup, a.a.produto is the record cast to Produto, and a.marca is the
                // brand. A missing subgroup or brand becomes an empty string, and non-Produto
                // records get zero weights. ObterPrecoCusto picks the cost according to the
                // precoCusto selector.
                itens.AddRange(produtosServicosIntermediario
                    .Select(item => new { item, produtoServico = produtosServicos.FirstOrDefault(p => p.Id.ToStringEmptyWhenDefault() == item.Id) })
                    .Select(a => new { a, grupo = subGrupos.FirstOrDefault(s => s.Id == a.produtoServico.ProdutoServico.SubGrupoReferencia) })
                    .Select(a => new { a, produto = a.a.produtoServico.ProdutoServico as Produto})
                    .Select(a => new { a, marca = marcas.FirstOrDefault(m => m.Id == a.produto?.Marca?.Id)})
                    .Select(a => new ItensMovimentadosPorOrigemDto
                    {
                        Descricao = a.a.a.a.item.Descricao,
                        Quantidade = a.a.a.a.item.Quantidade,
                        CodigoInterno = a.a.a.a.item.Codigo,
                        Total = a.a.a.a.item.Total,
                        Desconto = a.a.a.a.item.Desconto,
                        Preco = a.a.a.a.item.Preco,
                        Unidade = a.a.a.a.item.Unidade,
                        Subgrupo = a.a.a.grupo?.Descricao ?? string.Empty,
                        SubgrupoReferencia = a.a.a.grupo?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                        Empresa = a.a.a.a.item.Nome,
                        CnpjEmpresa = a.a.a.a.item.CpfCnpjFormatado,
                        PesoBruto = a.a.produto?.PesoBruto ?? decimal.Zero,
                        PesoLiquido = a.a.produto?.PesoLiquido ?? decimal.Zero,
                        PrecoCusto = ObterPrecoCusto(precoCusto, a.a.a.a.produtoServico),
                        QuantidadeImportadaImportacaoParcial = a.a.a.a.item.QuantidadeImportadaImportacaoParcial,
                        QuantidadeRestanteImportacaoParcial = a.a.a.a.item.QuantidadeRestanteImportacaoParcial,
                        Marca = a.marca?.Descricao ?? string.Empty,
                        MarcaReferencia = a.marca?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                    }));
            }

            // Rows follow company group order and then product group order. When no movement
            // matches, the list is empty.
            return itens;
        }
    }
}
