/*
 * Builds a sales report of composition products for the signed-in user's company over an emission
 * date range. Active compositions are loaded first, and their ids narrow a movement query to
 * completed, active fiscal output documents of that company. The items of the matching documents
 * are flattened and grouped into one row per product reference, code, description and unit price,
 * with summed quantity, total and discount. Each row is returned as a ComposicaoVendidaDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.CadastrosModulo.ProdutoServico.Dto.Mapper;
using MelriRa.Application.Main.CadastrosModulo.ProdutoServico.Dto;
using MelriRa.Application.Main.MovimentacaoModulo.Saida.Dto.Mapper;
using MelriRa.Application.Main.MovimentacaoModulo.Saida.Dto;
using MelriRa.Domain.Main.Enums;
using MelriRa.Domain.Main.Factories.ProdutoServico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Agg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.ContabilidadesAgg.PlanoPagamentoRecebimentoAgg;
using MelriRa.Domain.Main.Factories.Movimentacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Enums.Fiscal;
using MelriRa.Domain.Main.Enums.ProdutoServico;
using MelriRa.Domain.Main.Exceptions;
using MelriRa.Domain.Main.Extensions;
using MelriRa.Domain.Main.ExtensionsCollections;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Filters;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using ProdutoServicoEmpresaMapper = MelriRa.Application.Main.CadastrosModulo.ProdutoServico.Dto.Mapper.ProdutoServicoEmpresaMapper;
using Dt = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.NotasFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosEspecificos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItensEspecificos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Orcamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Enums.NotaFiscal;
using MelriRa.Domain.Main.Enums.Produto;
using MelriRa.Domain.Main.Extensions.VendaFrota;
using MelriRa.Domain.Main.ValueObjects;
using MelriRa.Domain.Main.ValueObjects.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Comissao;
using MelriRa.Infrastructure.Crosscutting.Dto.Framework;
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specifications;
using MongoDB.Bson;
using ComponenteBase = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ComponenteBase;
using MelriRa.Domain.Main.Factories.NotaFiscal;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Both dates go to the emission-date filter unchanged, so how the boundaries are treated
        /// is set by that specification. The user identity supplies the company id and scopes the
        /// product lookup.
        /// </summary>
        public IEnumerable<ComposicaoVendidaDto> ObterComposicoesVendidas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Only active products that are compositions are read here. Their ids are what
            // restrict the movement query below.
            var resultado = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.Composicao(ProdutoServicoSpecifications.Ativo()), usuarioIdentity);

            // The innermost filter keeps active movements of the user's company, and each wrapper
            // narrows it: completed situation, emission date within the range, then reference to
            // one of the composition ids. The whole is combined with an OR over six document
            // types: CupomFiscal, CupomFiscalEletronico, NotaFiscalManual,
            // NotaFiscalEletronicaSaida, NotaFiscalServico and NotaFiscalConsumidorEletronica.
            var especiicicacao =
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                        MovimentacaoSpecification.PorDataEmissao(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                            dataInicial, dataFinal), resultado.Select(x => x.Id)),
                    MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(MovimentacaoSpecification.OrPorTipo<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalManual>(MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>()))))));

            var itensQuery = _movimentacaoRepositoryRead.Find(especiicicacao);

            // Every item of each matching document is flattened, with no further filter on the
            // item itself. Unit price is part of the group key, so one product sold at two prices
            // yields two rows. For example, items of the same product at price 10 with quantities
            // 2 and 3 and totals 20 and 30 become one row with quantity 5 and total 50. A sale of
            // that product at price 12 becomes a separate row.
            var itens =
                itensQuery.SelectMany(x => x.ItemsDocumentoFiscal)
                    .Select(c => new { c.ProdutoServicoEmpresaReferencia, c.ProdutoServico.CodigoInterno, c.ProdutoServico.Descricao, c.Quantidade, c.PrecoUnitario, c.Total, c.TotalDesconto })
                    .GroupBy(g => new { g.ProdutoServicoEmpresaReferencia, g.CodigoInterno, g.Descricao, g.PrecoUnitario })
                    .Select(arg => new { arg.Key.ProdutoServicoEmpresaReferencia, arg.Key.CodigoInterno, arg.Key.Descricao, arg.Key.PrecoUnitario, Quantidade = arg.Sum(x => x.Quantidade), Total = arg.Sum(x => x.Total), TotalDesconto = arg.Sum(x => x.TotalDesconto) })
                .ToList();

            var componentes = resultado.Where(p => p.ProdutoServico is Composicao).SelectMany(
            p => (p.ProdutoServico as Composicao).Componentes).Select(zz => zz.ProdutoReferencia).ToListEmptyWhenNull();

            var componentesDic = _produtoServicoRepositoryRead.GetIn(x => x.Id, componentes);

            // Each grouped row maps field by field to the DTO. Id is the product-company reference
            // from the group key, and Quantidade, Total and TotalDesconto are the group sums. The
            // final ToList returns a materialized list.
            return itens.Select(
                x =>
                    new
                    {
                        Item = x,
                        Composicao = resultado.Where(p => p.Id == x.ProdutoServicoEmpresaReferencia).Select(p => p.ProdutoServico as Composicao).FirstOrDefault()
                    })
                .Select(
                x =>
                    new ComposicaoVendidaDto
                    {
                        Id = x.Item.ProdutoServicoEmpresaReferencia,
                        CodigoInterno = x.Item.CodigoInterno,
                        Descricao = x.Item.Descricao,
                        PrecoUnitario = x.Item.PrecoUnitario,
                        Quantidade = x.Item.Quantidade,
                        Total = x.Item.Total,
                        TotalDesconto = x.Item.TotalDesconto
                    }).ToList();
        }
    }
}
