/*
 * Builds a sales report of menu items and their add-ons for a date range. It loads either one menu
 * by reference or every active menu of the user's company, and collects the product references
 * used by menu items and by their add-ons. It then queries the company's concluded sale documents
 * of six types issued in the period and matched against the menu-item products. Their sold lines
 * are filtered and grouped by product and unit price into quantity, discount and total rows, one
 * set for menu items and one for add-ons.
 */
using System;
using System.Linq;

using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public async System.Threading.Tasks.Task<ItemAdicionalVendidoCardapioDto> ObterItensVendidosPorCardapio(DateTime dataInicial, DateTime dataFinal, string cardapioReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // A null, empty or whitespace reference selects all active menus of the company; any
            // other value looks up a single menu by id.
            ISpecification<Cardapio> cardapioSpecification = !string.IsNullOrWhiteSpace(cardapioReferencia) ?
                EntityEmpresaSpecification<Cardapio>.PorId(cardapioReferencia) :
                EntityEmpresaSpecification<Cardapio>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            var cardapios = this._cardapioRepositoryRead.Find(cardapioSpecification);

            // Distinct product references of menu items, used both in the document query and to
            // filter sold lines.
            var produtosEmpresa = cardapios.SelectMany(x => x.ItensCardapio.Select(i => i.ProdutoEmpresaReferencia)).Distinct();
            // Add-on product references are gathered from every item of every loaded menu.
            var adicionaisCardapio = cardapios.SelectMany(x => x.ItensCardapio.SelectMany(y => y.Adicionais.Select(g => g.ProdutoEmpresaReferencia))).Distinct();

            // Combines company, active state, concluded status, issue date between the two dates
            // and menu-item products, then requires the document to be one of the listed sale
            // types.
            ISpecification<Movimentacao> movimentacaoSpecification =
                MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal), produtosEmpresa)
                .And(MovimentacaoSpecification.PorTipo<CupomFiscal>().OrPorTipo<CupomFiscalEletronico>().OrPorTipo<NotaFiscalConsumidorEletronica>().OrPorTipo<NotaFiscalManual>().OrPorTipo<NotaFiscalEletronicaSaida>().OrPorTipo<RegistroVenda>());

            var movimentacoes = await this._movimentacaoRepositoryRead.FindAsync(movimentacaoSpecification);

            // A line counts only if it is not cancelled and its fiscal operation moves both stock
            // and finance.
            var itens = movimentacoes.SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => (!i.Cancelado) && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServicoEmpresaReferencia.In(produtosEmpresa.ToArray()))).ToListEmptyWhenNull();
            
            // Grouping by product and unit price splits one add-on sold at different prices, e.g.
            // three lines at 2.00 and one at 2.50 give two rows; the row count is lines, not
            // quantity.
            var adicionaisVendidos = movimentacoes.SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => (!i.Cancelado) && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServicoEmpresaReferencia.In(adicionaisCardapio.ToArray()))).ToListEmptyWhenNull()
                .GroupBy(item => new {
                    Produto = item.ProdutoServicoEmpresaReferencia,
                    PrecoUnitario = item.PrecoUnitario
                })
                .Select(group => {
                    // Description and internal code come from the first line of the group.
                    var item = group.First();
                    return new AdicionalVendidoCardapioDto() {
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Quantidade = group.Sum(x => x.Quantidade),
                        PrecoVenda = group.Key.PrecoUnitario,
                        Desconto = group.Sum(x => x.TotalDesconto),
                        Total = group.Sum(x => x.Total),
                        NumeroItensVendidos = group.Count(),
                    };
                });

            // Same product and price grouping as the add-ons, applied to menu-item lines.
            var itensAgrupados = itens
                .GroupBy(item => new {
                    Produto = item.ProdutoServicoEmpresaReferencia,
                    PrecoUnitario = item.PrecoUnitario
                })
                .Select(group =>
                {
                    var itemVendido = group.First();

                    // When a product appears in several menus, the sale is attributed to the first
                    // loaded menu that contains it.
                    var cardapio = cardapios.FirstOrDefault(x => x.ItensCardapio.Any(i => i.ProdutoEmpresaReferencia.Equals(itemVendido.ProdutoServicoEmpresaReferencia)));

                    // The movement details list one line per sold line, ordered by type and
                    // number, with the number padded to nine digits, e.g. 42 becomes 000000042.
                    return new ItemVendidoCardapioDto
                    {
                        Cardapio = cardapio.Descricao.ToStringEmptyWhenNull(),
                        CardapioReferencia = cardapio.Id.ToStringEmptyWhenDefault(),
                        Descricao = itemVendido.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        CodigoInterno = itemVendido.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Quantidade = group.Sum(x => x.Quantidade),
                        PrecoVenda = group.Key.PrecoUnitario,
                        Desconto = group.Select(x => x.TotalDesconto).Sum(),
                        Total = group.Select(x => x.Total).Sum(),
                        NumeroItensVendidos = group.Count(),
                        DetalhesMovimentacao = string.Join(Environment.NewLine, group.OrderBy(x => x.TipoMovimentacao).ThenBy(x => x.NumeroMovimentacao).Select(x => string.Format("{0}    Nº {1:000000000}    {2:G}    Item: {3}", x.TipoMovimentacao.RetornarDescricaoCurta(), x.NumeroMovimentacao, x.DataHora, x.Numero))),
                    };
                });

            // Both collections are LINQ queries, so grouping and totals are computed each time the
            // caller enumerates them.
            return new ItemAdicionalVendidoCardapioDto
            {
                ItemVendido = itensAgrupados,
                Adicionais = adicionaisVendidos
            };
        }
    }
}
