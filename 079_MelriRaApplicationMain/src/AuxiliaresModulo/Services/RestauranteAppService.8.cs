/*
 * Reads a company's table-tab order items through the read repository, using composed
 * specifications, and turns them into DTOs. One method summarizes the open tabs, one row per tab
 * number. The other takes an earlier tab's items from a date range and reassigns them to a new
 * tab, table and waiter. It then appends the items already open on that new tab.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Core.Contracts.AuxiliaresModulo;
    using Core.Projections.AuxiliaresProjection;
    using Domain.Core;
    using Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
    using Dto.Auxiliares.Restaurantes;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Data.Core.Interfaces;

    public partial class RestauranteAppService : IRestauranteAppService
    {
        public async Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterResumoMesasContasAbertas(string idEmpresa)
        {
            // The company filter is wrapped by the situation filter, so only open items of that
            // company are read.
            var spec = ItemMesaContaSpecification.PorSituacao(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), SituacaoMesaConta.Aberta);
            var itensMesasContasAbertas = await _itemMesaContaRepositoryRead.FindAsync(spec);
            // Cancelled items are dropped before grouping. Last() uses the repository's order
            // within each group, so table, situation and time come from the final item. Names,
            // CPFs and phones skip empty values and repeats: "Ana", "", "Ana", "Bruno" give "Ana,
            // Bruno". Rows are sorted by that joined name text.
            return itensMesasContasAbertas.Where(x => !x.Cancelado).GroupBy(m => new { m.NumeroMesaConta }).Select(arg => new ItemMesaContaRelatorioResumoDto
            {
                NumeroMesaConta = arg.Key.NumeroMesaConta,
                NumeroMesa = arg.Last().NumeroMesa,
                Situacao = arg.Last().Situacao.RetornarDescricao(),
                PessoaNome = string.Join(", ", arg.Where(y => !y.PessoaNome.IsEmpty()).Select(x => x.PessoaNome).Distinct()),
                PessoaCpf = string.Join(", ", arg.Where(y => !y.PessoaCpf.IsEmpty()).Select(x => x.PessoaCpf).Distinct()),
                PessoaCelular = string.Join(", ", arg.Where(y => !y.PessoaCelular.IsEmpty()).Select(x => x.PessoaCelular).Distinct()),
                DataHora = arg.Last().DataHora
            }).ToListEmptyWhenNull().OrderBy(x => x.PessoaNome);
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterPedidoFechadoPorDataMesaConta(DateTime dataInicial, DateTime dataFinal, long numeroMesaContaParaObterItens, long numeroNovaComanda, int numeroNovaMesa, string garcomReferencia, string idEmpresa)
        {
            // These are the items already open on the target tab; they are returned unchanged.
            var specComandaAtual = ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroNovaComanda), SituacaoMesaConta.Aberta);
            var itensComandaAtual = await _itemMesaContaRepositoryRead.FindAsync(specComandaAtual);

            // The old tab's items are selected only by tab number and date range, with no
            // situation or cancellation filter.
            var specComandaAntiga = ItemMesaContaSpecification.PorDataHora(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroMesaContaParaObterItens), dataInicial, dataFinal);
            var itensComandaAntiga = await _itemMesaContaRepositoryRead.FindAsync(specComandaAntiga);

            var itensConverter = new List<ItemMesaContaDto>();
            foreach (var item in itensComandaAntiga)
            {
                // Each item is changed before projection, so its DTO carries the new tab, table
                // and waiter.
                item.ComNumeroMesaConta(numeroNovaComanda);
                item.ComNumeroMesa(numeroNovaMesa);
                item.ComGarcomReferencia(garcomReferencia);
                item.LimparPropriedadesUltimoPedido();

                itensConverter.Add(RestauranteProjection.ProjectedAsDto(item));
            }

            // The moved items come first, followed by the target tab's current items.
            return itensConverter.Concat(RestauranteProjection.ProjectedAsCollectionDto(itensComandaAtual));
        }
    }
}
