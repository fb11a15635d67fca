/*
 * Builds restaurant table-account item reports and reopens selected items. The period report
 * composes a query specification from company, date range and optional filters, loads the items,
 * and can narrow them in memory to the products of one menu. It then fetches waiters and
 * occurrences in batch lookups, applies the hour-of-day window, and returns both a detailed list
 * and a code-and-description summary of non-cancelled items. The cancelled-items report uses the
 * same waiter lookup over items matched by a cancellation specification. Reopening regroups items
 * by account number, reopens qualifying groups, persists all loaded items, saves registry records
 * and writes one turnstile file per origin account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// Dates bound the repository query as whole days, while horaInicial and horaFinal are only
        /// applied in memory after loading. All string and numeric filters are optional; blank
        /// strings and non-positive numbers skip them.
        /// </summary>
        public async Task<ItemMesaContaRelatorioDto> ObterMesasPorPeriodoEHorario(DateTime dataInicial, DateTime dataFinal, DateTime horaInicial, DateTime horaFinal, string garcomReferencia, long numeroMesaConta, string cardapioReferencia, string idEmpresa, bool mostrarSomentePedirMenu)
        {
            // The company filter is the base specification and each later filter wraps the
            // previous one. dataInicial is cut to midnight so its first day counts in full, and
            // dataFinal passes through ToFinalDia.
            var specification = ItemMesaContaSpecification.PorDataHora(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), dataInicial.Date, dataFinal.ToFinalDia());
            
            // Zero or a negative account number means no account filter.
            if (numeroMesaConta > 0)
                specification = ItemMesaContaSpecification.PorNumeroMesaConta(specification, numeroMesaConta);

            // The waiter reference is converted with TryParseReferencia before it becomes part of
            // the specification.
            if (!string.IsNullOrWhiteSpace(garcomReferencia))
                specification = ItemMesaContaSpecification.PorGarcomReferencia(specification, garcomReferencia.TryParseReferencia());

            // When the flag is false this extra specification layer is not added.
            if (mostrarSomentePedirMenu)
                specification = ItemMesaContaSpecification.PorNumeroMesaContaPedirMenuPreenchido(specification);
            
            var itensMesaContaAll = await _itemMesaContaRepositoryRead.FindAsync(specification);
            // Typed as IEnumerable so the optional menu filter below can replace it with a
            // narrower sequence.
            IEnumerable<ItemMesaConta> itensMesaConta = itensMesaContaAll;

            // The menu filter runs in memory, not in the specification: the menu is loaded by id,
            // its items' product references are flattened and deduplicated, and only items whose
            // product reference is in that set are kept.
            if (!string.IsNullOrWhiteSpace(cardapioReferencia))
            {
                var cardapioSpecification = EntityEmpresaSpecification<Cardapio>.PorId(cardapioReferencia);

                var cardapios = _cardapioRepositoryRead.Find(cardapioSpecification);

                var produtosEmpresa = cardapios.SelectMany(x => x.ItensCardapio.Select(i => i.ProdutoEmpresaReferencia)).Distinct();

                itensMesaConta = itensMesaConta.Where(i=>i.ProdutoServicoEmpresaReferencia.In(produtosEmpresa.ToArray())).ToListEmptyWhenNull();
            }   

            // Waiter ids are taken after the menu filter, skipping default or empty references and
            // deduplicated so each person is fetched once.
            var garcomIds = itensMesaConta.Where(x => !x.GarcomReferencia.IsDefaultOrEmpty()).Select(x => x.GarcomReferencia).Distinct();

            // One batch lookup by id replaces a query per item; names are matched in memory below.
            var garcons = _pessoaRepositoryRead.GetIn(x=>x.Id, garcomIds);

            var listaIdsItensMesaConta = itensMesaConta.Select(x => x.Id).Distinct();

            // Occurrences for every remaining item are fetched in a single lookup keyed by item id
            // and matched per item below.
            var itensMesaContaOcorrencia = _itemMesaContaOcorrenciaRepositoryRead.GetIn(x => x.ItemMesaContaReferencia, listaIdsItensMesaConta);
            
            // The hour window is applied after the batch lookups, so waiters and occurrences may
            // have been fetched for items dropped here.
            var itensRelatorio = itensMesaConta
                .Where(x=>x.DataHora.HourBetween(horaInicial,horaFinal))
                .Select(item =>   
                {
                    // Falls back to a fixed label when the item has no waiter reference or no
                    // person with that id was returned.
                    var garcom = garcons.FirstOrDefault(x => x.Id.Equals(item.GarcomReferencia))?.Nome ?? "Garçom não informado";
                    // Observacoes are concatenated with "; " after each entry, so ["sem sal", "bem
                    // passado"] becomes "sem sal; bem passado; ". Ocorrencias is a deferred
                    // Where/Select over the list already in memory, filtered by the item's id.
                    return new ItensMesaContaRelatorioDto
                    {
                        NumeroMesaConta = item.NumeroMesaConta,
                        NumeroMesaContaPedirMenu = item.NumeroMesaContaPedirMenu,
                        TituloAutoAtendimento = item.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                        DataHora = item.DataHora,
                        Descricao = item.Descricao.ToStringEmptyWhenNull(),
                        Codigo = item.Codigo.ToStringEmptyWhenNull(),
                        Unidade = item.Unidade.ToStringEmptyWhenNull(),
                        ValorUnitario = item.ValorUnitario,
                        Quantidade = item.Quantidade,
                        Cancelado = item.Cancelado,
                        Situacao = item.Situacao.RetornarDescricao(),
                        Garcom = garcom,
                        NumeroMesa = item.NumeroMesa,
                        PessoaCpf = item.PessoaCpf.ToStringEmptyWhenNull(),
                        PessoaNome = item.PessoaNome.ToStringEmptyWhenNull(),
                        PessoaCelular = item.PessoaCelular.ToStringEmptyWhenNull(),
                        DataHoraFechamento = item.DataHoraFechamento,
                        CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                        UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta.ToStringEmptyWhenNull(),
                        DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                        ValorComissao = item.ValorComissao,
                        TotalAdicionais = item.TotalAdicionais,
                        Observacoes = item.Observacoes.Aggregate("", (current, observacao) => current + $"{observacao}; "),
                        Total = item.Total,
                        Ocorrencias = itensMesaContaOcorrencia.Where(x=> x.ItemMesaContaReferencia.Equals(item.Id)).Select(y=>new ItemMesaContaOcorrenciaDto
                        {
                            DescricaoTipoOcorrencia = y.TipoOcorrencia.RetornarDescricao().ToStringEmptyWhenNull(),
                            DataHora = y.DataHora,
                            NomeUsuario = y.NomeUsuario.ToStringEmptyWhenNull(),
                            MesaDestino = y.MesaDestino,
                            MesaOrigem = y.MesaOrigem
                        })
                    };
                }).ToListEmptyWhenNull();

            // The summary skips cancelled items and groups by code plus description. Quantidade,
            // ValorUnitario and Total are each summed over the group, so two items at 5.00 each
            // show ValorUnitario 10.00.
            var itensAgrupados =  itensRelatorio
                .Where(x => x.Cancelado == false)
                .GroupBy(m => new { m.Codigo, m.Descricao })
                .Select(arg => new ItensAgrupadosMesaContaDto
                {
                    Descricao = arg.Key.Descricao,
                    Quantidade = arg.Sum(x => x.Quantidade),
                    Codigo = arg.Key.Codigo,
                    ValorUnitario = arg.Sum(x => x.ValorUnitario),
                    Total = arg.Sum(x => x.Total)
                }).ToListEmptyWhenNull();

            // Both lists come from the same hour-filtered set, the summary being the non-cancelled
            // subset of Itens.
            return new ItemMesaContaRelatorioDto
            {
                Itens = itensRelatorio,
                ItensAgrupados = itensAgrupados
            };
        }

        /// <summary>
        /// Unlike the period report, there is no hour, account, waiter or menu filter here, and no
        /// occurrences or customer fields are returned.
        /// </summary>
        public async Task<IEnumerable<ItensMesaContaCanceladosRelatorioDto>> ObterInformacoesItensCancelados(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // The cancellation condition wraps the date-range specification, which in turn wraps
            // the company filter.
            var specification = ItemMesaContaSpecification.PorCanceladaOuCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(ItemMesaContaSpecification.PorDataHora(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), dataInicial.Date, dataFinal.ToFinalDia()));

            var itensMesaContaAll = await _itemMesaContaRepositoryRead.FindAsync(specification);

            IEnumerable<ItemMesaConta> itensMesaConta = itensMesaContaAll;

            // Same waiter resolution as the period report: distinct non-empty references fetched
            // in one lookup.
            var garcomIds = itensMesaConta.Where(x => !x.GarcomReferencia.IsDefaultOrEmpty()).Select(x => x.GarcomReferencia).Distinct();

            var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, garcomIds);

            var itens = itensMesaConta.Select(item =>
            {
                // Falls back to a fixed label when no waiter is referenced or found.
                var garcom = garcons.FirstOrDefault(x => x.Id.Equals(item.GarcomReferencia))?.Nome ?? "Garçom não informado";
                // Adds the name of the user who authorized the cancellation, a field the period
                // report does not carry.
                return new ItensMesaContaCanceladosRelatorioDto
                {
                    NumeroMesaConta = item.NumeroMesaConta,
                    NumeroMesaContaPedirMenu = item.NumeroMesaContaPedirMenu,
                    TituloAutoAtendimento = item.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                    DataHora = item.DataHora,
                    Descricao = item.Descricao.ToStringEmptyWhenNull(),
                    Codigo = item.Codigo.ToStringEmptyWhenNull(),
                    Unidade = item.Unidade.ToStringEmptyWhenNull(),
                    ValorUnitario = item.ValorUnitario,
                    Quantidade = item.Quantidade,
                    Cancelado = item.Cancelado,
                    Situacao = item.Situacao.RetornarDescricao(),
                    Garcom = garcom,
                    NumeroMesa = item.NumeroMesa,
                    DataHoraFechamento = item.DataHoraFechamento,
                    CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                    UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta.ToStringEmptyWhenNull(),
                    DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = item.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta,
                    ValorComissao = item.ValorComissao,
                    TotalAdicionais = item.TotalAdicionais,
                    Total = item.Total,
                    NomeUsuarioAutorizouCancelamento = item.NomeUsuarioAutorizouCancelamento.ToStringEmptyWhenNull()
                };
            }).ToListEmptyWhenNull();
            
            return itens;
        }

        /// <summary>
        /// Takes item ids rather than account numbers, so reopening decisions consider only the
        /// items passed in.
        /// </summary>
        public async Task ReabrirItensMesasContas(IEnumerable<string> itensMesasContasReferencias)
        {
            // Each string reference is converted with TryParseReferencia before the id lookup.
            var itensMesasContasReferenciasToObjectId = itensMesasContasReferencias.Select(HelperObjectId.TryParseReferencia);
            var itens = _itemMesaContaRepositoryRead.GetIn(x => x.Id, itensMesasContasReferenciasToObjectId);

            // Grouping uses only the loaded items, so "all cancelled" below is judged over the
            // passed items of each account, not the whole account.
            var itensMesasContas = itens.GroupBy(x => x.NumeroMesaConta);
            foreach (var itensMesasConta in itensMesasContas)
            {
                var todosOsItensEstaoCancelados = itensMesasConta.All(x => x.Cancelado);
                
                // A group whose items are all cancelled is left as is; otherwise every item in it,
                // cancelled ones included, is reopened.
                if(!todosOsItensEstaoCancelados)
                {
                    foreach (var item in itensMesasConta)
                    {
                        item.ReabrirMesaConta();
                    }
                }
            }

            // Every loaded item is written back, including those in groups that were skipped.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itens);

            // Registry records are saved for the same full set of items, after the update.
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itens);

            // The key is NumeroMesaContaOrigem unless it is zero, then NumeroMesaConta: origin 7
            // with account 12 gives key 7, origin 0 with account 12 gives key 12.
            var itensAgrupadosPorMesaContaOrigem = itens.GroupBy(x => x.NumeroMesaContaOrigem.Equals(default(long)) ? x.NumeroMesaConta : x.NumeroMesaContaOrigem);

            foreach (var item  in itensAgrupadosPorMesaContaOrigem)
            {
                // One turnstile file with the item-removed event is written per distinct key,
                // using the key as text.
                CriarArquivoCatraca(item.Key.ToString(), Evento.ItemRemovido);
            }

        }
    }
}
