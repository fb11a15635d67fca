/*
 * Produces a per-company report of sold items, with their tax codes, for products or services of
 * one type issued in a date range. Products of the requested type are loaded first, and their ids
 * feed a chain of movement specifications. The matching movements are fetched once and grouped by
 * company. Each company's non-cancelled items are then merged into summed report rows.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public IEnumerable<ItemMovimentadoDto> ObterItensVendidosComTributacao(DateTime dataInicial, DateTime dataFinal,
            TipoProdutoServico tipo, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // These product ids are used twice: in the movement filter below, and again to drop
            // items of other products inside matching movements.
            var produtosServicos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(tipo));
            // Each specification wraps the one inside it, so the innermost base applies first.
            // When consolidado is true, active movements of every company match; otherwise only
            // those of the user's IdEmpresa. And joins the product filter to a set of document
            // types, built by nesting OrPorTipo calls around PorTipo<CupomFiscal>.
            var specPredicate =
                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.PorProdutoServicoReferencia(
                                MovimentacaoSpecification.PorDataEmissao(
                                    MovimentacaoSpecification.PorSituacaoConcluido(
                                        consolidado ? 
                                        MovimentacaoSpecification.Ativo() : 
                                        MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal),
                                produtosServicos.Select(x => x.Id).ToArray()), MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                        MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                        MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(MovimentacaoSpecification.PorTipo<CupomFiscal>())))))))));

            var movimentacoes = _movimentacaoRepositoryRead.Find(specPredicate);
            // Companies are grouped by PessoaReferencia. The CNPJ and name come from the last
            // movement in each group, so if they differ between movements, the last one wins.
            var empresas = movimentacoes.GroupBy(movimentacao => new
            {
                empresa = movimentacao.Empresa.PessoaReferencia
            })
                .Select(x => new
                {
                    empresaReferencia = x.Key.empresa,
                    cnpj = x.Last().Empresa.CpfCnpjFormatado,
                    nome = x.Last().Empresa.Nome
                }).ToListEmptyWhenNull();

            var itens = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // A matching movement may still hold items of other products, so items are
                // filtered again. Cancelled items and items not implementing IItemDocumentoFiscal
                // are also left out.
                var todosItens = movimentacoes.Where(x => x.Empresa.PessoaReferencia == empresa.empresaReferencia).SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray())));

                // DataHora is cut to its date, so same-day sales merge. PrecoUnitario is part of
                // the key, so price changes split rows. For example, 2 units at 10 plus 3 units at
                // 10 on one day with the same CFOP give one row with quantity 5, while a unit at
                // 12 gets its own row. The null-conditional To<> casts give null fields for items
                // of other kinds, and those nulls group together. EstoqueMovimentacao is taken
                // from the group's last item, not summed.
                itens.AddRange(todosItens.Select(item => new
                {
                    item.ProdutoServicoEmpresaReferencia,
                    item.ProdutoServico.CodigoInterno,
                    item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                    DataHora = item.DataHora.Date,
                    NcmnbsCodigo = item.NCMNBS.Codigo,
                    item.To<IItemDocumentoAuxiliarProduto>()?.CodigoEspecificadorSubstituicaoTributaria,
                    Cfop = item.OperacaoFiscal.Cfop.Codigo,
                    item.ProdutoServico.Descricao,
                    item.Quantidade,
                    item.PrecoUnitario,
                    item.TotalDesconto,
                    item.Total,
                    item.To<IItemDocumentoFiscalProduto>()?.EstoqueMovimentacao,
                    item.TotalOutrasDespesas
                }).GroupBy(g => new
                {
                    g.ProdutoServicoEmpresaReferencia,
                    g.CodigoInterno,
                    g.CodigoBarras,
                    g.DataHora,
                    g.NcmnbsCodigo,
                    g.CodigoEspecificadorSubstituicaoTributaria,
                    g.Cfop,
                    g.Descricao,
                    g.PrecoUnitario
                }).Select(g => new ItemMovimentadoDto
                {
                    CnpjEmpresa = empresa.cnpj,
                    Empresa = empresa.nome,
                    Codigo = g.Key.CodigoInterno,
                    CodigoBarras = g.Key.CodigoBarras,
                    Data = g.Key.DataHora,
                    Ncm = g.Key.NcmnbsCodigo,
                    Cest = g.Key.CodigoEspecificadorSubstituicaoTributaria,
                    Cfop = g.Key.Cfop,
                    Descricao = g.Key.Descricao,
                    ValorUnitario = g.Key.PrecoUnitario,
                    Quantidade = g.Sum(x => x.Quantidade),
                    Desconto = g.Sum(x => x.TotalDesconto),
                    Total = g.Sum(x => x.Total),
                    EstoqueMovimentacao = g.Last().EstoqueMovimentacao,
                    Despesas = g.Sum(x => x.TotalOutrasDespesas)
                }));
            }

            // Rows are appended company by company. If no movement matches, the list is empty.
            return itens;
        }
    }
}
