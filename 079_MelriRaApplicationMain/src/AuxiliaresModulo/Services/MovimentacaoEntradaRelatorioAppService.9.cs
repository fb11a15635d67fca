/*
 * Builds product movement report rows from the movements the repository lists, loading products,
 * people and movements into memory and shaping them with LINQ to Objects. Each method groups the
 * movements by issuing company and keeps only items that are not cancelled, whose fiscal operation
 * moves both stock and finance, and whose product is among the loaded products. The first method
 * emits one flat row per item. The other two sum items per recipient, product and unit price.
 * Movements are sorted newest first by emission date, and that order carries through to the rows.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Services.RelatorioEstoque;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Filters;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core.ValueObjects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CfopsAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NcmsAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Repositories;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Filter;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

#endregion

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        /// <summary>
        /// Returns one ItemMovimentadoDto per qualifying fiscal item, with company, person and
        /// product data flattened into the row. Rows come out company by company, in the order each
        /// company first appears among the date-sorted movements. Within a company, rows from the
        /// newest movement come first.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> BuscarPorPessoaEProdutos(string pessoaReferencia, FilterFactory[] filtros)
        {
            // The loaded product Ids act as the filter for items: an item whose
            // ProdutoServicoReferencia matches no Id here is dropped.
            IEnumerable<ProdutoServico> produtosServicos = MainRepositoryFactory.ProdutoServicoRepository.ListQueryable(true).ToList();

            // People are loaded once so each item's segmentation can be found in memory by the
            // movement person's PessoaReferencia. A person missing from this list, or lacking a
            // segmentation type, gets "Sem segmentação definida".
            var pessoas = MainRepositoryFactory.PessoaRepository.ListQueryable().ToList();

            var resultado = new List<ItemMovimentadoDto>();

            // ToArray materializes the movements before sorting, so the sorting and all later
            // filtering run in memory. OrderByDescending is deferred, so the sort runs again each
            // time movimentacoes is enumerated: once for the grouping and once per company.
            var movimentacoes = MainRepositoryFactory.MovimentacaoRepository.ListQueryable().ToArray().OrderByDescending(m => m.DataHoraEmissao);

            // Name and document are in the key so they can be copied into each row's Empresa and
            // CnpjEmpresa. Items are then matched to the company by EmpresaReferencia alone.
            var empresas = movimentacoes
                .GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia, movimentacao.Empresa.Nome, movimentacao.Empresa.CpfCnpjFormatado })
                .Select(x => new { x.Key.Nome, x.Key.CpfCnpjFormatado, x.Key.PessoaReferencia });

            // Only items implementing IItemDocumentoFiscal are considered. The barcode is read
            // only when To<ProdutoHistorico>() yields a value, and a person without an address
            // gets null UF and municipality. DataHoraSaida falls back to DataHoraEmissao when the
            // movement is not a NotaFiscal or its DataHoraEntradaSaida is null.
            foreach (var empresa in empresas)
            {
                //Busca principal movimentacoes de produtos com informaçoes de valores
                var itens = movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .SelectMany(movimentacao => movimentacao.Itens.OfType<IItemDocumentoFiscal>()
                        .Where(i => i.Cancelado == false && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                                    i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray()))
                        .Select(item => new
                        {
                            item.ProdutoServico.CodigoInterno,
                            CodigoBarras = item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                            item.ProdutoServico.Descricao,
                            item.Quantidade,
                            item.Total,
                            Uf = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Uf?.Sigla,
                            Municipio = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome,
                            NomePessoa = movimentacao.Pessoa.Nome,
                            Segmentacao = pessoas.FirstOrDefault(x => x.Id.Equals(movimentacao.Pessoa.PessoaReferencia))?.Segmentacao?.Tipo?.Descricao ?? "Sem segmentação definida",
                            DocumentoPessoa = movimentacao.Pessoa.CpfCnpjFormatado,
                            item.NumeroMovimentacao,
                            movimentacao.DataHoraEmissao,
                            DataHoraEntradaSaida = movimentacao.To<NotaFiscal>()?.DataHoraEntradaSaida,
                            TipoMovimentacao = movimentacao.Tipo.RetornarDescricaoCurta()
                        }))
                    .Select(arg => new ItemMovimentadoDto
                    {
                        CodigoInterno = arg.CodigoInterno.ToStringEmptyWhenNull(),
                        CodigoBarras = arg.CodigoBarras.ToStringEmptyWhenNull(),
                        Descricao = arg.Descricao.ToStringEmptyWhenNull(),
                        Quantidade = arg.Quantidade,
                        Total = arg.Total,
                        UfPessoa = arg.Uf.ToStringEmptyWhenNull(),
                        MunicipioPessoa = arg.Municipio.ToStringEmptyWhenNull(),
                        NomePessoa = arg.NomePessoa.ToStringEmptyWhenNull(),
                        Segmentacao = arg.Segmentacao.ToStringEmptyWhenNull(),
                        CpfCnpjPessoa = arg.DocumentoPessoa.ToStringEmptyWhenNull(),
                        Numero = arg.NumeroMovimentacao,
                        DataHora = arg.DataHoraEmissao,
                        DataHoraSaida = arg.DataHoraEntradaSaida ?? arg.DataHoraEmissao,
                        Empresa = empresa.Nome,
                        CnpjEmpresa = empresa.CpfCnpjFormatado,
                        TipoMovimentacao = arg.TipoMovimentacao.ToStringEmptyWhenNull()
                    });

                // itens is a deferred query, and AddRange enumerates it here. At this point
                // empresa still refers to this iteration's company, so each row carries the right
                // Empresa and CnpjEmpresa.
                resultado.AddRange(itens);
            }

            // Yields an empty list when there are no movements or no item passes the filters.
            return resultado;
        }

        /// <summary>
        /// Sums quantities and totals per company, recipient, product and unit price. Example: two
        /// items for the same recipient and product at PrecoUnitario 10, with quantities 2 and 3,
        /// give one row with Quantidade 5. A third item at price 12 gives a separate row. Rows from
        /// different companies are never merged, but the DTO does not carry the company.
        /// </summary>
        public IEnumerable<ItemMovimentadoAgrupadoPorPessoaDto> BuscarPorPessoaEProdutosAgrupado(string pessoaReferencia, FilterFactory[] filtros)
        {
            IEnumerable<ProdutoServico> resultado;

            IEnumerable<Movimentacao> movimentacoes;

            // These product Ids are the filter applied to each item's ProdutoServicoReferencia.
            resultado = MainRepositoryFactory.ProdutoServicoRepository.ListQueryable(true).ToList();

            // Here the recipient comes from each item's Destinatario rather than the movement's
            // person, and only IItemDocumentoFiscalProduto items count. Estoque is projected from
            // the first item of each group, which comes from that company's newest matching
            // movement because the descending date order is preserved.
            movimentacoes = MainRepositoryFactory.MovimentacaoRepository.ListQueryable().ToArray().OrderByDescending(m => m.DataHoraEmissao);

            //Busca principal movimentacoes de produtos com informaçoes de valores
            return movimentacoes
                .GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia, movimentacao.Empresa.CpfCnpjFormatado })
                .Select(x => new { x.Key.CpfCnpjFormatado, x.Key.PessoaReferencia })
                .SelectMany(empresa => movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => i.Cancelado == false && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                                    i.ProdutoServico.ProdutoServicoReferencia.In(resultado.Select(x => x.Id).ToArray())))
                    .Select(item => new
                    {
                        item.Destinatario.Nome,
                        item.Destinatario.CpfCnpjFormatado,
                        item.ProdutoServico.CodigoInterno,
                        item.ProdutoServico.Descricao,
                        item.Quantidade,
                        item.PrecoUnitario,
                        item.TotalDesconto,
                        item.TotalLiquido,
                        item.EstoqueMovimentacao,
                        item.TotalOutrasDespesas
                    })
                    .GroupBy(g => new { g.Nome, g.CpfCnpjFormatado, g.CodigoInterno, g.Descricao, g.PrecoUnitario })
                    .Select(g => new ItemMovimentadoAgrupadoPorPessoaDto
                    {
                        Nome = g.Key.Nome,
                        CpfCnpjFormatado = g.Key.CpfCnpjFormatado,
                        CodigoInterno = g.Key.CodigoInterno,
                        Descricao = g.Key.Descricao,
                        PrecoUnitario = g.Key.PrecoUnitario,
                        Quantidade = g.Sum(x => x.Quantidade),
                        TotalDesconto = g.Sum(x => x.TotalDesconto),
                        TotalOutrasDespesas = g.Sum(x => x.TotalOutrasDespesas),
                        TotalLiquido = g.Sum(x => x.TotalLiquido),
                        Estoque = g.Select(i => EstoqueProjection.ProjectedAsDto(i.EstoqueMovimentacao)).FirstOrDefault()
                    }));
        }

        /// <summary>
        /// Same grouping and sums as BuscarPorPessoaEProdutosAgrupado, but ProdutoServicoReferencia
        /// is also part of the key. Two products that share code, description and price therefore
        /// stay in separate rows. In the DTO, Descricao and CnpjCpf hold the recipient's name and
        /// document, while the product's text goes to DescricaoProduto.
        /// </summary>
        public IEnumerable<ItemMovimentadoPorDestinatarioDto> BuscarMovimentadoPorDestinatarioEProdutos(string empresaReferencia, FilterFactory[] filtros)
        {
            IEnumerable<ProdutoServico> produtos;

            IEnumerable<Movimentacao> movimentacoes;

            // Only items whose ProdutoServicoReferencia is among these Ids reach the grouping.
            produtos = MainRepositoryFactory.ProdutoServicoRepository.ListQueryable(true).ToList();

            // The newest-first order decides which item's EstoqueMovimentacao becomes the group's
            // Estoque, since FirstOrDefault takes the group's first member.
            movimentacoes = MainRepositoryFactory.MovimentacaoRepository.ListQueryable().ToArray().OrderByDescending(m => m.DataHoraEmissao);

            //Busca principal movimentacoes de produtos com informaçoes de valores
            return movimentacoes
                .GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia, movimentacao.Empresa.CpfCnpjFormatado })
                .Select(x => new { x.Key.CpfCnpjFormatado, x.Key.PessoaReferencia })
                .SelectMany(empresa => movimentacoes
                    .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                    .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>()
                        .Where(i => i.Cancelado == false && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                                    i.ProdutoServico.ProdutoServicoReferencia.In(produtos.Select(x => x.Id).ToArray())))
                    .Select(item => new
                    {
                        item.Destinatario.Nome,
                        item.Destinatario.CpfCnpjFormatado,
                        item.ProdutoServico.CodigoInterno,
                        item.ProdutoServico.Descricao,
                        item.ProdutoServico.ProdutoServicoReferencia,
                        item.Quantidade,
                        item.PrecoUnitario,
                        item.TotalDesconto,
                        item.TotalLiquido,
                        item.EstoqueMovimentacao,
                        item.TotalOutrasDespesas
                    })
                    .GroupBy(g => new { g.Nome, g.CpfCnpjFormatado, g.CodigoInterno, g.Descricao, g.ProdutoServicoReferencia, g.PrecoUnitario })
                    .Select(g => new ItemMovimentadoPorDestinatarioDto
                    {
                        Descricao = g.Key.Nome,
                        CnpjCpf = g.Key.CpfCnpjFormatado,
                        CodigoInternoProduto = g.Key.CodigoInterno,
                        DescricaoProduto = g.Key.Descricao,
                        ProdutoServicoReferencia = g.Key.ProdutoServicoReferencia,
                        PrecoUnitario = g.Key.PrecoUnitario,
                        Quantidade = g.Sum(x => x.Quantidade),
                        TotalDesconto = g.Sum(x => x.TotalDesconto),
                        TotalOutrasDespesas = g.Sum(x => x.TotalOutrasDespesas),
                        TotalLiquido = g.Sum(x => x.TotalLiquido),
                        Estoque = g.Select(i => EstoqueProjection.ProjectedAsDto(i.EstoqueMovimentacao)).FirstOrDefault()
                    }));
        }
    }
}
