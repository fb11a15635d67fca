/*
 * Builds a per-company report of purchased items, optionally limited to one brand and one
 * counterpart person. Active products are loaded first, and their ids bound the movement query.
 * That query keeps concluded, non-return purchase and electronic entry invoices in the date
 * window. The movements are then split per company, and their items are aggregated into
 * ItemMovimentadoDto rows.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {

        /// <summary>
        /// When consolidado is false, only movements of usuarioIdentity.IdEmpresa are considered;
        /// when true, active movements of any company are. An empty marcaReferencia or
        /// pessoaReferencia disables that filter.
        /// </summary>
        public IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorMarca(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, bool consolidado, int codigoTipoFiltroData, string marcaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            // Defaults to all active products; a non-empty brand reference narrows this to active
            // products of that brand, read through HelperObjectId.TryParseReferencia.
            var specProdutosAtivos = ProdutoServicoSpecifications.Ativo();
            if (!string.IsNullOrEmpty(marcaReferencia))
            {
                specProdutosAtivos = ProdutoServicoSpecifications.AtivoPorMarca(HelperObjectId.TryParseReferencia(marcaReferencia));
            }

            // Only the ids of these products reach the movement filter, so a brand with no active
            // products passes an empty id array.
            var produtos = _produtoServicoRepositoryRead.Find(specProdutosAtivos);

            // The window runs from the start of dataInicial's day to dataFinal after ToFinalDia,
            // on the date chosen by tipoFiltroData. Only NotaFiscalCompra or
            // NotaFiscalEletronicaEntrada movements whose operation nature is not a return are
            // kept.
            var specpMovimentacoesProdutos = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorProdutoServicoReferencia(
                    MovimentacaoSpecification.PorData(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            !consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo()
                            )
                            , tipoFiltroData
                            , dataInicial.Date, dataFinal.ToFinalDia()
                        )
                        , produtos.Select(x => x.Id).ToArray()
                    )
                ,
                MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()))
                );

            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                // ObjectId.Parse throws on a string that is not a valid ObjectId, unlike the
                // TryParse helper used for the brand.
                specpMovimentacoesProdutos = MovimentacaoSpecification.And(specpMovimentacoesProdutos, new DirectSpecification<Movimentacao>(s => s.Pessoa.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia))));
            }

            var movimentacoes = _movimentacaoRepositoryRead.Find(specpMovimentacoesProdutos);

            // Reduces the movements to distinct pairs of company reference and formatted CPF/CNPJ.
            var empresas = movimentacoes.GroupBy(movimentacao => new
            {
                movimentacao.Empresa.PessoaReferencia,
                movimentacao.Empresa.CpfCnpjFormatado
            }, (key, group) => new
            {
                key.CpfCnpjFormatado,
                key.PessoaReferencia
            });

            var items = new List<ItemMovimentadoDto>();
            foreach (var empresa in empresas)
            {
                // A company's movements are picked by matching the destination's reference, not
                // the company field, against the grouped reference.
                var movimentacoesEmpresa = movimentacoes.Where(x => x.Destinatario.PessoaReferencia == empresa.PessoaReferencia);

                // Items are grouped by destination name and document, product code, description,
                // reference and unit price. Quantity sums EstoqueMovimentacao.Qtd rather than
                // item.Quantidade. For example, two items of one product at 10.00 with stock
                // quantities 3 and 2 become one row of 5, while a third at 12.00 forms its own
                // row.
                items.AddRange(
                    movimentacoesEmpresa
                        .SelectMany(x => x.Itens)
                        .Select(item =>
                     new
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
                    .GroupBy(
                     x => new
                     {
                         x.Nome,
                         x.CpfCnpjFormatado,
                         x.CodigoInterno,
                         x.Descricao,
                         x.ProdutoServicoReferencia,
                         x.PrecoUnitario
                     })
                    .Select(x => new ItemMovimentadoDto
                    {
                        Destinatario = x.Key.Nome,
                        CnpjFormatado = x.Key.CpfCnpjFormatado,
                        CodigoProduto = x.Key.CodigoInterno,
                        Produto = x.Key.Descricao,
                        Quantidade = x.Sum(cthis => cthis.EstoqueMovimentacao.Qtd),
                        ValorUnitario = x.Key.PrecoUnitario,
                        ProdutoServicoReferencia = x.Key.ProdutoServicoReferencia.ToString(),
                    }));
            }

            // Rows follow the company order of the grouping; with no matching movement, the list
            // is empty.
            return items;

        }
    }
}
