/*
 * Computes, for one company and an emission-date range, how many units of each component were
 * consumed through sales of composed products. It loads every composition, queries the matching
 * sale movements, totals the sold quantity per composition, multiplies that by each component's
 * per-unit quantity, and then merges the totals per component. The result is a list of DTOs with
 * the component's internal code, description and total quantity.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public async Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesVendidosPorPeriodo(System.DateTime dataInicial, System.DateTime dataFinal, string empresaReferencia)
        {

            var composicoes = _produtoServicoRepositoryRead.ObterComposicoes();

            // These ids are used twice: in the query filter, and again per item, since a matched
            // movement can also hold items that are not compositions.
            var idsComposicoes = composicoes.Select(x => x.Id).ToArray();

            // The nested specifications keep movements that are active for the company, concluded,
            // emitted within the date range and reference a composition. They must also not be a
            // return, must be one of the seven listed document types, and must meet the outermost
            // PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro condition.
            var specMovimentacao = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                MovimentacaoSpecification.PorNaturezaOperacaoDiferenteDevolucao(
                MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorProdutoServicoReferencia(
                MovimentacaoSpecification.PorDataEmissao(
                MovimentacaoSpecification.PorSituacaoConcluido(
                Domain.Core.EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(empresaReferencia)),
                dataInicial, dataFinal),
                idsComposicoes),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                MovimentacaoSpecification.PorTipo<CupomFiscal>())))))))
            ));

            var movimentacoes = _movimentacaoRepositoryRead.Find(specMovimentacao);

            // Only product items that are neither NaoEfetivar nor Cancelado count, and they are
            // grouped by their composition reference.
            var componentesVendidos = movimentacoes.SelectMany(movimentacao =>
                    movimentacao.Itens.OfType<IItemDocumentoFiscalProduto>()
                    .Where(
                            item => !item.NaoEfetivar && !item.Cancelado &&
                                    idsComposicoes.Contains(item.ProdutoServico.ProdutoServicoReferencia)))
                    .GroupBy(x => x.Produto.ProdutoServicoReferencia)
                    .SelectMany(group => {

                        // For example, if 3 units of a composition were sold and one of its
                        // components has Quantidade 2, that component contributes 6.
                        var quantidadeComposicao = group.Sum(x => x.Quantidade);

                        return composicoes.FirstOrDefault(x => x.Id.Equals(group.Key)).Componentes.Select(c => new
                        {
                            c.ProdutoReferencia,
                            c.Produto.Descricao,
                            c.Produto.CodigoInterno,
                            QuantidadeVendida = quantidadeComposicao * c.Quantidade
                        });
                    }).GroupBy(x => x.ProdutoReferencia)
            .Select(group => {
                // A component can appear in several compositions, so its quantities are summed
                // across them, such as 6 from one composition plus 4 from another, giving 10. The
                // first entry supplies the code and description.
                var componenteProduto = group.FirstOrDefault();
                return new ItemComponenteUtilizadoMontagemDto() {
                    CodigoInterno = componenteProduto.CodigoInterno,
                    Descricao = componenteProduto.Descricao,
                    Quantidade = group.Sum(x => x.QuantidadeVendida)
                };
            }).ToListEmptyWhenNull();


            // The list is already built here, so the started task only returns it.
            var componentesVendidosEmpty = await Task.Factory.StartNew(() => componentesVendidos);

            return componentesVendidosEmpty;
        }
    }
}
