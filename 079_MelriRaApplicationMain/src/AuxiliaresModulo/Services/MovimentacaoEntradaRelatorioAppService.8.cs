/*
 * Builds a purchase report for one person over a date range, with one line per company, product
 * and unit price. It first works out which products are in scope and uses them to build a chained
 * specification for the read repository. It then loads the matching movements and groups them by
 * issuing company. Each company's qualifying fiscal items are summed into ItemMovimentadoDto rows,
 * with bonus quantities and totals kept apart from regular purchases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService:IMovimentacaoEntradaRelatorioAppService
    {
        public IEnumerable<ItemMovimentadoDto> ObterItensCompradosPorPessoa(DateTime dataInicial, DateTime dataFinal, TipoProdutoServico tipo, bool consolidado, string pessoaReferencia, int origemMovimentacao, string produtoServicoReferencia, CodigoDescricaoDto situacaoMovimentacao, int naturezaOperacao, IUsuarioIdentity usuarioIdentity)
        {
            List<ProdutoServico> produtosServicos = new List<ProdutoServico>();

            // If no product reference is given, every product of the requested type is in scope.
            // Otherwise only the single product found by that reference is in scope.
            if (HelperString.IsNullOrEmpty(produtoServicoReferencia))
            {
                produtosServicos.AddRange(_produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(tipo)));
            }
            else
            {
                produtosServicos.Add(_produtoServicoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(produtoServicoReferencia)));
            }

            // Each specification wraps the previous one. When consolidado is false, the chain
            // starts from active movements of the user's company. When it is true, it starts from
            // active movements of any company. The chain then narrows by person, situation code,
            // emission date range, product ids and origin.
            ISpecification<Movimentacao> spec =
                MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorProdutoServicoReferencia(
                MovimentacaoSpecification.PorDataHoraEmissao(
                MovimentacaoSpecification.PorSituacao(MovimentacaoSpecification.PorPessoa(!consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo(), pessoaReferencia), situacaoMovimentacao.Codigo), dataInicial, dataFinal),
                produtosServicos.Select(x => x.Id).ToArray()),
                origemMovimentacao);

            // A natureza value of zero or less adds no filter on operation nature.
            if (naturezaOperacao > 0) spec = MovimentacaoSpecification.PorNaturezaOperacao(spec, naturezaOperacao);

            IEnumerable<Movimentacao> movimentacoes = _movimentacaoRepositoryRead.Find(spec);

            // Companies are keyed by their person reference. The document and name shown for each
            // company come from the last movement in its group.
            var empresas = movimentacoes.GroupBy(movimentacao => new { movimentacao.Empresa.PessoaReferencia }).Select(x => new { x.Last().Empresa.CpfCnpjFormatado, x.Last().Empresa.Nome, x.Key.PessoaReferencia }).ToListEmptyWhenNull();

            List<ItemMovimentadoDto> listaItens = new List<ItemMovimentadoDto>();

            foreach (var empresa in empresas)
            {
                // Only fiscal document items count here. An item must not be cancelled, its
                // operation must move both stock and finance, and its product must be one of those
                // in scope.
                var itens = movimentacoes.Where(o => o.Empresa.PessoaReferencia == empresa.PessoaReferencia).SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                .Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro
                && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x => x.Id).ToArray())));

                // TipoEntrada comes from the product-item view of the fiscal item. Rows are
                // grouped by product, code, description and unit price, so the same product bought
                // at two prices gives two rows. Both bonus kinds are left out of the purchased
                // sums and reported in their own pair of sums. For example, a normal item with
                // quantity 10 and total 100 plus a Bonificacao item with quantity 2 and total 20
                // give purchased 10/100, bonus 2/20 and first-sale bonus 0/0. Discounts and other
                // expenses are summed over every item in the group.
                listaItens.AddRange(itens.Select(item => new
                {
                    item.ProdutoServicoEmpresaReferencia,
                    item.ProdutoServico.CodigoInterno,
                    item.ProdutoServico.Descricao,
                    item.Quantidade,
                    item.PrecoUnitario,
                    item.TotalDesconto,
                    item.Total,
                    TipoEntrada = HelperObject.To<IItemDocumentoFiscalProduto>(item)?.EstoqueMovimentacao,
                    TotalOutrasDespesas=item.TotalOutrasDespesas
                }).GroupBy(x => new { x.ProdutoServicoEmpresaReferencia, x.CodigoInterno, x.Descricao, x.PrecoUnitario }).Select(g => new ItemMovimentadoDto(g.Key.ProdutoServicoEmpresaReferencia, g.Key.CodigoInterno, g.Key.Descricao, g.Key.PrecoUnitario, g.Sum(c => (c.TipoEntrada == EstoqueMovimentacao.BonificacaoPrimeiraVenda || c.TipoEntrada == EstoqueMovimentacao.Bonificacao ? 0 : c.Quantidade)), g.Sum(c => (c.TipoEntrada == EstoqueMovimentacao.BonificacaoPrimeiraVenda || c.TipoEntrada == EstoqueMovimentacao.Bonificacao ? 0 : c.Total)), g.Sum(c => c.TipoEntrada == EstoqueMovimentacao.Bonificacao ? c.Quantidade : 0), g.Sum(c => c.TipoEntrada == EstoqueMovimentacao.Bonificacao ? c.Total : 0), g.Sum(c => c.TipoEntrada == EstoqueMovimentacao.BonificacaoPrimeiraVenda ? c.Quantidade : 0), g.Sum(c => c.TipoEntrada == EstoqueMovimentacao.BonificacaoPrimeiraVenda ? c.Total : 0), g.Sum(c => c.TotalDesconto), g.Sum(c => c.TotalOutrasDespesas), empresa.CpfCnpjFormatado, empresa.Nome)));
            }

            // If no movement matches, the company list is empty and the result is an empty list.
            return listaItens;
        }
    }
}
