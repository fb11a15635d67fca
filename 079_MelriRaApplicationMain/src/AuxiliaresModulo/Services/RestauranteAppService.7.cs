/*
 * Builds restaurant reports and a "last order" list from ItemMesaConta records read through the
 * read repository. Each method starts with a company filter, wraps it in further specifications
 * (date range, situation, person document or account number), fetches the matching items, then
 * groups or reshapes them in memory into DTOs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        #region Relatorio Resumo

        /// <summary>
        /// Returns one summary row per distinct combination of account number, closing time,
        /// situation and cancellation flag and time. Fields outside the key come from the last item
        /// of each group, in the order the repository returned them.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaRelatorioResumoDto>> ObterMesasPorSituacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // The company specification is the innermost filter, and the date range is applied on
            // top of it.
            ISpecification<ItemMesaConta> itemMesaContaSpec = ItemMesaContaSpecification.PorDataHora(
                EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), dataInicial, dataFinal);

            var itensMesaContas = await _itemMesaContaRepositoryRead.FindAsync(itemMesaContaSpec);

            // Because closing time and situation are part of the key, one account can yield
            // several rows. For example, account 10 with two open items and one finalized item
            // produces two rows, each with the sum of its own items' Total.
            return itensMesaContas.GroupBy(m => new
            {
                m.NumeroMesaConta,
                m.DataHoraFechamento,
                m.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                m.Situacao,
                m.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta
            }).Select(m => new ItemMesaContaRelatorioResumoDto
            {
                NumeroMesaConta = m.Key.NumeroMesaConta,
                NumeroMesa = m.Last().NumeroMesa,
                Situacao = m.Key.Situacao.RetornarDescricao(),
                PessoaNome = m.Last().PessoaNome.IsEmpty() ? "Não Informado" : m.Last().PessoaNome.ToStringEmptyWhenNull(),
                PessoaCpf = m.Last().PessoaCpf.ToStringEmptyWhenNull(),
                PessoaCelular = m.Last().PessoaCelular.ToStringEmptyWhenNull(),
                DataHora = m.Last().DataHora,
                Total = m.Sum(x => x.Total),
                CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = m.Key.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = m.Last().UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta.ToStringEmptyWhenNull(),
                DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = m.Key.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta
            }).ToListEmptyWhenNull();
        }

        #endregion

        #region Relatorio Consumo

        /// <summary>
        /// Reports stay time and consumption for finalized items only. When pessoaDocumento is null
        /// or empty, the person filter is left out and every customer in the period is included.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaPermancenciaConsumoRelatorioDto>> ObterTempoDePermanenciaEConsumo(DateTime dataInicial, DateTime dataFinal, string pessoaDocumento, string idEmpresa)
        {
            var itemMesaContaSpec = !pessoaDocumento.IsNullOrEmpty()
                ? ItemMesaContaSpecification.PorPessoaDocumento(
                    ItemMesaContaSpecification.PorDataHora(
                        ItemMesaContaSpecification.PorSituacao(
                            EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                            SituacaoMesaConta.Finalizado), dataInicial, dataFinal), pessoaDocumento)
                : ItemMesaContaSpecification.PorDataHora(
                    ItemMesaContaSpecification.PorSituacao(
                        EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                        SituacaoMesaConta.Finalizado), dataInicial, dataFinal);

            var itensMesaContas = await _itemMesaContaRepositoryRead.FindAsync(itemMesaContaSpec);

            // Items whose closing time is not later than their opening time are dropped before
            // grouping. Each row opens at the earliest DataHora and closes at the latest
            // DataHoraFechamento of its group. Including PessoaNome in the key splits one account
            // into separate rows if its items carry different names.
            return itensMesaContas.Where(x => x.DataHoraFechamento > x.DataHora).GroupBy(m => new
            {
                m.NumeroMesaConta,
                m.Situacao,
                m.PessoaNome
            }).Select(m => new ItemMesaContaPermancenciaConsumoRelatorioDto
            {
                DataHoraAbertura = m.Min(c => c.DataHora),
                DataHoraFechamento = m.Max(c => c.DataHoraFechamento),
                NumeroMesaConta = m.Key.NumeroMesaConta,
                NumeroMesa = m.Last().NumeroMesa,
                Situacao = m.Key.Situacao.RetornarDescricao(),
                PessoaNome = m.Last().PessoaNome.ToStringEmptyWhenNull(),
                PessoaCpf = m.Last().PessoaCpf.ToStringEmptyWhenNull(),
                PessoaCelular = m.Last().PessoaCelular.ToStringEmptyWhenNull(),
                Total = m.Sum(x => x.Total)
            }).ToListEmptyWhenNull();
        }

        #endregion

        #region Solicitar Conta

        /// <summary>
        /// Builds the item list for a new account. It takes the person's items finalized today,
        /// reassigns them to the new account, table and waiter, and adds the items already open on
        /// the new account.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterUltimoPedido(long numeroNovaComanda, int numeroNovaMesa, string pessoaDocumento, string garcomReferencia, string idEmpresa)
        {
            // These are the open items already on the new account number.
            var itensComandaAtual = await _itemMesaContaRepositoryRead.FindAsync(
                ItemMesaContaSpecification.PorSituacao(
                    ItemMesaContaSpecification.PorNumeroMesaConta(
                        EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                        numeroNovaComanda), SituacaoMesaConta.Aberto));

            // This fetches the person's finalized items from any date; the date is narrowed in
            // memory below.
            var itensPessoa = await _itemMesaContaRepositoryRead.FindAsync(
                ItemMesaContaSpecification.PorPessoaDocumento(
                    ItemMesaContaSpecification.PorSituacao(
                        EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                        SituacaoMesaConta.Finalizado), pessoaDocumento));

            // Keeps only items whose DataHora falls on the current day by the local clock.
            var itens = itensPessoa.Where(i =>
                   i.DataHora.Year == DateTime.Now.Year
                && i.DataHora.Month == DateTime.Now.Month
                && i.DataHora.Day == DateTime.Now.Day).ToListEmptyWhenNull();

            var itensContaResult = new List<ItemMesaContaDto>();

            // The fetched entities themselves are modified before projection, so each DTO reflects
            // the new account, table and waiter and the cleared last-order properties.
            foreach (var item in itens)
            {
                item.ComNumeroMesaConta(numeroNovaComanda);
                item.ComNumeroMesa(numeroNovaMesa);
                item.ComGarcomReferencia(garcomReferencia);
                item.LimparPropriedadesUltimoPedido();

                itensContaResult.Add(RestauranteProjection.ProjectedAsDto(item));
            }

            // The reassigned items come first, followed by the items already open on the new
            // account.
            return itensContaResult.Concat(RestauranteProjection.ProjectedAsCollectionDto(itensComandaAtual));
        }

        #endregion
    }
}
