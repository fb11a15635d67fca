/*
 * Turns one company's lodging records (Hospedagem) into report rows of HospedagemRelatorioDto, for
 * a date range, a room situation and check-in or check-out forecasts. Every method builds a
 * specification chain starting from EntityEmpresaSpecification.AtivoPorEmpresa(idEmpresa), runs it
 * once through _hospedagemRepositoryRead.FindAsync, and maps each record to a row. The first two
 * methods first turn a room grouping reference into a list of room numbers, which then limits the
 * query to those rooms. The totals method can also add rows for rooms with no record, then counts
 * the rows per situation text.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.EnumsPaf.Vigentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, Dto.Cadastros.Hospedagens.HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<Dto.Cadastros.Hospedagens.HospedagemDto>
    {
        /// <summary>
        /// Returns one row per lodging that matches the company, the optional person, the situation
        /// code, the grouping's rooms and the date range; an empty list if none match.
        /// </summary>
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, string pessoaReferencia, string idEmpresa)
        {
            List<int> quartosAgrupamento = new List<int>();

            // With no grouping reference, the rooms of every grouping with Ativo set are gathered;
            // a room listed in two groupings is added twice, since AddRange keeps duplicates.
            if (agrupamentoReferencia.IsEmpty())
            {
                var agrupamentos = _agrupamentoQuartoRepositoryRead.GetByFields(x => x.Ativo);
                quartosAgrupamento.AddRange(agrupamentos.SelectMany(x => x.Quartos));
            }
            else
            {
                // With a reference, only the rooms of that single grouping are used.
                var agrupamento = _agrupamentoQuartoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(agrupamentoReferencia));
                quartosAgrupamento.AddRange(agrupamento.Quartos);
            }

            var atividadePorEmpresaSpec = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);
            // The person filter is chained on only when pessoaReferencia has a value; otherwise
            // only the company filter applies.
            var spec = pessoaReferencia.IsNullOrEmpty() ? atividadePorEmpresaSpec : HospedagemSpecifications.PorPessoa(atividadePorEmpresaSpec, pessoaReferencia);

            // The EMATIVIDADE code uses its own status filter, PorStatusEmAtividade, and is not
            // passed to PorStatus; every other code goes to PorStatus as the raw int.
            var model = situacaoQuarto == (int)SituacaoQuartoEnum.EMATIVIDADE
                ? await _hospedagemRepositoryRead.FindAsync(spec.PorStatusEmAtividade().PorNumerosQuarto(quartosAgrupamento).PorData(dataInicial, dataFinal))
                : await _hospedagemRepositoryRead.FindAsync(spec.PorStatus(situacaoQuarto).PorNumerosQuarto(quartosAgrupamento).PorData(dataInicial, dataFinal));

            var result = new List<HospedagemRelatorioDto>();
            foreach (var item in model)
            {
                // Actual dates replace forecasts only once the history shows that step: a
                // reservation never occupied shows PrevisaoCheckIn and PrevisaoCheckOut, while an
                // occupied room not yet freed shows DataInicialHospedagem and PrevisaoCheckOut.
                HospedagemRelatorioDto relatorioDto = new HospedagemRelatorioDto()
                {
                    Quarto = item.Quarto,
                    DataInicial = item.Historicos.Any(h => h.SituacaoQuarto.Equals(SituacaoQuartoEnum.OCUPADO)) ? item.DataInicialHospedagem : item.PrevisaoCheckIn,
                    DataFinal = item.Historicos.Any(h => h.SituacaoQuarto.Equals(SituacaoQuartoEnum.LIVRE)) ? item.DataFinalHospedagem : item.PrevisaoCheckOut,
                    Observacao = item.Observacao,
                    Placa = item.PlacaVeiculo,
                    NomeHospedes = string.Join(", ", item.Hospedes.Select(x => x.PessoaNome)),
                    TotalHospedes = item.QuantidadeHospedes,
                    TotalPrePagamento = item.TotalPrePagamento,
                    Situacao = item.SituacaoQuarto.Descricao,
                };
                result.Add(relatorioDto);
            }
            return result;
        }

        /// <summary>
        /// Same room resolution and query as ObterHospedagensPorDataRelatorio, but with no person
        /// filter. Adds a sort order and a count of rows per situation.
        /// </summary>
        public async Task<HospedagemRelatorioTotalPorSituacaoDto> ObterHospedagensRelatorioTotalPorSituacao(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, int ordenacao, string idEmpresa)
        {
            List<int> quartosAgrupamento = new List<int>();
            if (agrupamentoReferencia.IsEmpty())
            {
                var agrupamentos = _agrupamentoQuartoRepositoryRead.GetByFields(x => x.Ativo);
                quartosAgrupamento.AddRange(agrupamentos.SelectMany(x => x.Quartos));
            }
            else
            {
                var agrupamento = _agrupamentoQuartoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(agrupamentoReferencia));
                quartosAgrupamento.AddRange(agrupamento.Quartos);
            }

            // Only the company filter starts this chain; the status, rooms and date filters are
            // added below as in the method above.
            var spec = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);

            var model = situacaoQuarto == (int)SituacaoQuartoEnum.EMATIVIDADE
                ? await _hospedagemRepositoryRead.FindAsync(spec.PorStatusEmAtividade().PorNumerosQuarto(quartosAgrupamento).PorData(dataInicial, dataFinal))
                : await _hospedagemRepositoryRead.FindAsync(spec.PorStatus(situacaoQuarto).PorNumerosQuarto(quartosAgrupamento).PorData(dataInicial, dataFinal));

            // Same date choice as the method above, except TotalPrePagamento is not filled in for
            // these rows.
            var agrupamentoResult = model.Select(hospedagem => new HospedagemRelatorioDto()
            {
                Quarto = hospedagem.Quarto,
                DataInicial = hospedagem.Historicos.Any(h => h.SituacaoQuarto.Equals(SituacaoQuartoEnum.OCUPADO)) ? hospedagem.DataInicialHospedagem : hospedagem.PrevisaoCheckIn,
                DataFinal = hospedagem.Historicos.Any(h => h.SituacaoQuarto.Equals(SituacaoQuartoEnum.LIVRE)) ? hospedagem.DataFinalHospedagem : hospedagem.PrevisaoCheckOut,
                Observacao = hospedagem.Observacao,
                Placa = hospedagem.PlacaVeiculo,
                NomeHospedes = string.Join(", ", hospedagem.Hospedes.Select(x => x.PessoaNome)),
                TotalHospedes = hospedagem.QuantidadeHospedes,
                Situacao = hospedagem.SituacaoQuarto.Descricao

            }).ToListEmptyWhenNull();//ToListEmptyWhenNull, para gerar o relatório mesmo sem registrar dados

            // For codes 99 and 6 only, every grouping room with no lodging in the query result is
            // added as a "Livre" row covering the requested range. Example: rooms {101, 102, 103}
            // with a record only for 102 add rows for 101 and 103. Except also drops repeated room
            // numbers, so a room listed in two groupings appears once.
            if (situacaoQuarto == 99 || situacaoQuarto == 6)
            {
                agrupamentoResult.AddRange(quartosAgrupamento?.Except(model.Select(x => x.Quarto)).Select(hospedagem => new HospedagemRelatorioDto
                {
                    Quarto = hospedagem,
                    DataInicial = dataInicial,
                    DataFinal = dataFinal,
                    Situacao = "Livre"
                }));
            }

            // An ordenacao of 1 sorts by room number; any other value sorts by the situation text.
            return new HospedagemRelatorioTotalPorSituacaoDto()
            {
                HospedagemRelatorio = ordenacao.Equals(1) ? agrupamentoResult.OrderBy(x => x.Quarto) : agrupamentoResult.OrderBy(x => x.Situacao),
                TotalPorSituacao = agrupamentoResult.GroupBy(x => x.Situacao).Select(g => new Infrastructure.Crosscutting.Dto.CodigoDescricaoValorDto()
                {
                    Descricao = g.Key,
                    Valor = g.Count().ToString(),
                })
                .ToList()
            };
        }

        /// <summary>
        /// Lists reserved lodgings whose forecast check-in falls in the range, for the company
        /// given.
        /// </summary>
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckIn(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var spec = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);
            var model = await _hospedagemRepositoryRead.FindAsync(spec.PorStatusReservado().PorDataPrevisaoCheckIn(dataInicial, dataFinal));
            var result = new List<HospedagemRelatorioDto>();
            foreach (var item in model)
            {
                // Records whose status code is RESERVADO or OCUPADO show forecast dates; any other
                // status shows the recorded stay dates.
                HospedagemRelatorioDto relatorioDto = new HospedagemRelatorioDto()
                {
                    Quarto = item.Quarto,
                    DataInicial = (item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.RESERVADO) || item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.OCUPADO)) ? item.PrevisaoCheckIn : item.DataInicialHospedagem,
                    DataFinal = (item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.RESERVADO) || item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.OCUPADO)) ? item.PrevisaoCheckOut : item.DataFinalHospedagem,
                    Observacao = item.Observacao,
                    Placa = item.PlacaVeiculo,
                    NomeHospedes = string.Join(", ", item.Hospedes.Select(x => x.PessoaNome)),
                    TotalHospedes = item.QuantidadeHospedes,
                    Situacao = item.SituacaoQuarto.Descricao,
                    TotalPrePagamento = item.TotalPrePagamento
                };
                result.Add(relatorioDto);
            }
            return result;
        }

        /// <summary>
        /// Lists occupied or reserved lodgings filtered by PorDataCheckOutPrevisaoCheckOut over the
        /// range. The rows also carry the record's sequence number.
        /// </summary>
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckOut(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var spec = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);
            var model = await _hospedagemRepositoryRead.FindAsync(spec.PorStatusOcupadoOrReservado().PorDataCheckOutPrevisaoCheckOut(dataInicial, dataFinal));
            var result = new List<HospedagemRelatorioDto>();
            foreach (var item in model)
            {
                // Uses the same date rule as ObterPrevisaoCheckIn, based on the RESERVADO or
                // OCUPADO status code.
                HospedagemRelatorioDto relatorioDto = new HospedagemRelatorioDto()
                {
                    Quarto = item.Quarto,
                    SequenciaNumeracao = item.NumeroSequenciaNumeracao,
                    DataInicial = (item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.RESERVADO) || item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.OCUPADO)) ? item.PrevisaoCheckIn : item.DataInicialHospedagem,
                    DataFinal = (item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.RESERVADO) || item.SituacaoQuarto.Codigo.Equals((int)SituacaoQuartoEnum.OCUPADO)) ? item.PrevisaoCheckOut : item.DataFinalHospedagem,
                    Observacao = item.Observacao,
                    Placa = item.PlacaVeiculo,
                    NomeHospedes = string.Join(", ", item.Hospedes.Select(x => x.PessoaNome)),
                    TotalHospedes = item.QuantidadeHospedes,
                    Situacao = item.SituacaoQuarto.Descricao,
                    TotalPrePagamento = item.TotalPrePagamento
                };
                result.Add(relatorioDto);
            }
            // The list is empty when no lodging matches the filter.
            return result;
        }
    }
}
