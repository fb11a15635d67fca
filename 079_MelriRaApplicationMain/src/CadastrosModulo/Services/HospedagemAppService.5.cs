/*
 * Builds lodging reports from records read through the read repository: a day-by-day meal forecast
 * over a date range, lodgings filtered by person with their daily-rate and consumption totals, a
 * per-guest meal list for one day, and finished lodgings whose history reached a status described
 * as "Manutenção". Each method starts from the company's active lodgings, narrows them with
 * HospedagemSpecifications filters, awaits one FindAsync, and then projects the results into
 * report DTOs in memory. Only the person report makes further calls, one ObterItensMesaConta call
 * per lodging to total consumption.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Services;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.RestauranteAgg.Mesas;
using MelriRa.Domain.Main.Aggregates.RestauranteAgg.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.ProducaoAgg.Receitas;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<HospedagemDto>
    {
        public async Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoRefeicao(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var hospedagensRelatorio = new List<PrevisaoRefeicaoHospedagemDto>();

            var hospedagens = await _hospedagemRepositoryRead.FindAsync(
                HospedagemSpecifications.PorData(
                    HospedagemSpecifications.PorStatusEmAtividade(HospedagemSpecifications.AtivoPorEmpresa(idEmpresa)),
                    dataInicial,
                    dataFinal)
            );

            // The loop below runs once per day counted here, starting at dataInicial; the end date
            // is moved one day later before the count is taken.
            var diasConsulta = HelperDate.QuantosDiasEntreDatas(dataFinal.AddDays(1), dataInicial);

            for (var i = 0; i < diasConsulta; i++)
            {
                // If dataInicial is at midnight, dataAtual is one second past midnight of day i,
                // and the filter below accepts dates from midnight up to two seconds later.
                // Example: i=0 gives 00:00:01, so the window is 00:00:00 to 00:00:02.
                var dataAtual = dataInicial.AddDays(i).AddSeconds(1);

                // Because && binds tighter than ||, this is three ranges joined by OR. A lodging
                // adds a row only on days when its start, forecast checkout or final date falls in
                // the narrow window, not on the nights between, and it adds one row for each such
                // day.
                foreach (var hospedagem in hospedagens.Where(x =>
                    x.DataInicialHospedagem >= dataAtual.AddSeconds(-1) && x.DataInicialHospedagem <= dataAtual.AddSeconds(1) ||
                    x.PrevisaoCheckOut >= dataAtual.AddSeconds(-1) && x.PrevisaoCheckOut <= dataAtual.AddSeconds(1) || x.DataFinalHospedagem >= dataAtual.AddSeconds(-1) && x.DataFinalHospedagem <= dataAtual.AddSeconds(1)))
                {
                    // Guests are counted only if the lodging includes at least one meal, so a
                    // lodging with no meals still adds a row, but every count in it is zero.
                    var adultos = hospedagem.Cafe || hospedagem.Almoco || hospedagem.Janta ? hospedagem.Hospedes.Count(y => y.Adulto) : 0;
                    var criancas = hospedagem.Cafe || hospedagem.Almoco || hospedagem.Janta ? hospedagem.Hospedes.Count(y => !y.Adulto) : 0;
                    // When the room status code is 1 or 2, the forecast checkout is used as the
                    // checkout date; any other code uses the actual final date.
                    var checkoutDia = hospedagem.SituacaoQuarto.Codigo.Equals(2) || hospedagem.SituacaoQuarto.Codigo.Equals(1) ? hospedagem.PrevisaoCheckOut : hospedagem.DataFinalHospedagem;

                    // Each meal total is the full guest count when that meal is included. Example:
                    // 2 adults and 1 child with Cafe and Janta give Cafe 3, Almoco 0, Janta 3, and
                    // TotalCheckOutDia 3 only if the checkout date is this day.
                    hospedagensRelatorio.Add(new PrevisaoRefeicaoHospedagemDto
                    {
                        DataInicial = dataAtual,
                        Adultos = adultos,
                        Criancas = criancas,
                        Cafe = hospedagem.Cafe ? adultos + criancas : 0,
                        Almoco = hospedagem.Almoco ? adultos + criancas : 0,
                        Janta = hospedagem.Janta ? adultos + criancas : 0,
                        TotalCheckOutDia = checkoutDia.Date.Equals(dataAtual.Date) ? adultos + criancas : 0
                    });
                }

            }

            return hospedagensRelatorio;
        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensEmAbertoPorPessoa(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string pessoaRefencia, string idEmpresa)
        {
            IEnumerable<Hospedagem> hospedagens;

            // The value 99 swaps the specific-status filter for the in-activity filter; any other
            // value is passed to PorStatus as the status to match.
            if (situacaoQuarto == 99)
            {
                hospedagens = await _hospedagemRepositoryRead.FindAsync(
                    HospedagemSpecifications.PorDataCheckIn(
                      HospedagemSpecifications.PorPessoa(HospedagemSpecifications.PorStatusEmAtividade(HospedagemSpecifications.AtivoPorEmpresa(idEmpresa)), pessoaRefencia),
                      dataInicial,
                      dataFinal)
              );
            }
            else
            {
                hospedagens = await _hospedagemRepositoryRead.FindAsync(
                    HospedagemSpecifications.PorDataCheckIn(
                      HospedagemSpecifications.PorPessoa(HospedagemSpecifications.PorStatus(HospedagemSpecifications.AtivoPorEmpresa(idEmpresa), situacaoQuarto), pessoaRefencia),
                      dataInicial,
                      dataFinal)
              );
            }

            var hospedagensRelatorio = new List<HospedagemRelatorioDto>();

            foreach (var hospedagem in hospedagens)
            {
                // Only guests with a nonzero Comanda are passed along. The call is awaited inside
                // the loop, so lookups run one lodging at a time.
                var itemMesaConta = await ObterItensMesaConta(hospedagem.Quarto, hospedagem.Hospedes.Where(y => y.Comanda != 0).Select(x => x.Comanda), idEmpresa);
                // For status codes 1 or 2 the forecast check-in and checkout dates are reported;
                // other codes report the actual start and end dates. TotalHospedes comes from
                // QuantidadeHospedes, not from counting Hospedes.
                hospedagensRelatorio.Add(new HospedagemRelatorioDto()
                {
                    Quarto = hospedagem.Quarto,
                    DataInicial = hospedagem.SituacaoQuarto.Codigo.Equals(2) || hospedagem.SituacaoQuarto.Codigo.Equals(1) ? hospedagem.PrevisaoCheckIn : hospedagem.DataInicialHospedagem,
                    DataFinal = hospedagem.SituacaoQuarto.Codigo.Equals(2) || hospedagem.SituacaoQuarto.Codigo.Equals(1) ? hospedagem.PrevisaoCheckOut : hospedagem.DataFinalHospedagem,
                    Observacao = hospedagem.Observacao,
                    NomeHospedes = string.Join(", ", hospedagem.Hospedes.Select(x => x.PessoaNome)),
                    TotalHospedes = hospedagem.QuantidadeHospedes,
                    Situacao = hospedagem.SituacaoQuarto.Descricao,
                    TotalDiaria = hospedagem.ValoresDiaria.Sum(x => x.Valor),
                    TotalConsumido = itemMesaConta.Sum(y => y.Total),
                    Placa = hospedagem.PlacaVeiculo
                });
            }

            return hospedagensRelatorio;
        }

        public async Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoPorDiaReferencia(DateTime data, string idEmpresa)
        {
            var hospedagensRelatorio = new List<PrevisaoRefeicaoHospedagemDto>();

            // The window runs from midnight of data to the value ToFinalDia returns, and only
            // lodgings that include meals are kept.
            var hospedagens = await _hospedagemRepositoryRead.FindAsync(
                        HospedagemSpecifications.PorData(HospedagemSpecifications.PorHospedagemQuePossuiRefeicao(HospedagemSpecifications.PorStatusEmAtividade(HospedagemSpecifications.AtivoPorEmpresa(idEmpresa))),
                                                        data.Date, data.ToFinalDia())
                                                        );

            var hospedagensQueFazemRefeicao = new List<HospedesRefeicaoDiariaHospedagemDto>();

            foreach (var hospedagem in hospedagens)
            {
                // One row is added per guest. The meal flags belong to the lodging, so every guest
                // in a room gets the same 1 or 0 values, and children's names get a suffix.
                foreach (var hospede in hospedagem.Hospedes)
                    hospedagensQueFazemRefeicao.Add(new HospedesRefeicaoDiariaHospedagemDto()
                    {
                        NomeHospede = hospede.Adulto ? hospede.PessoaNome : $"{hospede.PessoaNome} (Criança)",
                        Quarto = hospedagem.Quarto,
                        Cafe = hospedagem.Cafe ? 1 : 0,
                        Almoco = hospedagem.Almoco ? 1 : 0,
                        Janta = hospedagem.Janta ? 1 : 0

                    });
            }

            // All guests go into a single DTO, so the returned list always has exactly one
            // element, even when nothing matched.
            var hospedagensRefeicao = new PrevisaoRefeicaoHospedagemDto()
            {
                Hospedes = hospedagensQueFazemRefeicao.OrderBy(x => x.Quarto)
            };

            hospedagensRelatorio.Add(hospedagensRefeicao);

            return hospedagensRelatorio;

        }

        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHistoricoManutencoes(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var hospedagens = await _hospedagemRepositoryRead.FindAsync(
                        HospedagemSpecifications.PorData(HospedagemSpecifications.PorStatusFinalizado(HospedagemSpecifications.AtivoPorEmpresa(idEmpresa)),
                                                        dataInicial, dataFinal)
                        );

            var hospedagensHistoricos = new List<HospedagemRelatorioDto>();

            // The null-conditional chain treats a missing status or description as no match, so a
            // lodging is kept only if some history entry's new status description contains
            // "Manutenção".
            foreach (var hospedagem in hospedagens.Where(x => x.Historicos.Any(y => y.SituacaoNova?.Descricao?.Contains("Manutenção") == true)))
            {
                // The dates come from the first and last history entries in collection order, not
                // from the maintenance entry itself. The filter above guarantees at least one
                // entry exists.
                var hospedagemre = new HospedagemRelatorioDto()
                {
                    Quarto = hospedagem.Quarto,
                    DataInicial = hospedagem.Historicos.FirstOrDefault().DataAlteracao,
                    DataFinal = hospedagem.Historicos.LastOrDefault().DataAlteracao,
                    Observacao = hospedagem.Observacao,
                    MotivoManutencao = hospedagem.MotivoManutencao

                };
                hospedagensHistoricos.Add(hospedagemre);
            }

            return hospedagensHistoricos;
        }


    }
}
