/*
 * Saves lodging records and builds three lodging report lists. SalvarHospedagem turns the DTO into
 * an aggregate, attaches items, runs Atualizar and writes the update. Salvar creates a new record
 * and, for some room-situation codes, gives it a number from a sequence. The three report methods
 * query a company's active lodgings through chained specifications and map each result to a
 * HospedagemRelatorioDto. Most report fields read the last history entry, so every lodging
 * returned must have at least one history entry, or Last throws InvalidOperationException.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<HospedagemDto>
    {
        /// <summary>
        /// Passing itens replaces the lookup: when itens is null, items are loaded from the stored
        /// record with the same Id so they are kept. A non-null empty list adds nothing and skips
        /// the lookup.
        /// </summary>
        public async Task<HospedagemDto> SalvarHospedagem(HospedagemDto hospedagem, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens = null)
        {
            var aggregate = Morfar(hospedagem, usuarioIdentity);
            if (HelperObject.IsNotNull(itens))
            {
                aggregate.AdicionarItens(ItemProjection.MorfarCollection(itens));
            }
            else
            {
                // When itens is null, hospedagem.Id must point to a stored record, because Itens
                // is read straight from the GetById result.
                var itens2 = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(hospedagem.Id)).Itens;
                if (HelperObject.IsNotNull(itens2) && itens2.Any())
                {
                    aggregate.AdicionarItens(itens2);
                }
            }
            // Atualizar runs after the items are attached and before the write. Attachments are
            // saved under the aggregate id before Update is called.
            aggregate.Atualizar();
            SalvarAnexos(hospedagem, aggregate.Id.ToStringEmptyWhenDefault());
            RepositoryWrite.Update(aggregate);
            // The projection runs on a separate task, and the awaited result is the DTO built from
            // the saved aggregate.
            return await Task.Factory.StartNew(() => Projetar(aggregate));
        }
        public async Task<HospedagemDto> Salvar(HospedagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var hospedagem2 = Morfar(dto, usuarioIdentity);
            SalvarAnexos(dto, hospedagem2.Id.ToStringEmptyWhenDefault());
            // Only situation codes 1, 2 and 3 take a number. For any other code SetarNumero is not
            // called.
            if (hospedagem2.SituacaoQuarto.Codigo.Equals(2) || hospedagem2.SituacaoQuarto.Codigo.Equals(1) || hospedagem2.SituacaoQuarto.Codigo.Equals(3))
            {
                var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
                // The next value comes from the sequence named in the company configuration
                // (Geral.SequenciaHospedagem). It is converted with HelperObject.ToInt before
                // SetarNumero.
                var numero = HelperObject.ToInt(_sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Geral.SequenciaHospedagem.ReferenciaObjectId));
                hospedagem2.SetarNumero(numero);
            }
            // Adicionar runs on the aggregate before the repository Add, the same order
            // SalvarHospedagem uses with Atualizar and Update.
            hospedagem2.Adicionar();
            _hospedagemRepositoryWrite.Add(hospedagem2);
            return await Task.Factory.StartNew(() => Projetar(hospedagem2));
        }
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCanceladas(DateTime dataInicial, DateTime dataFinal, string agrupamentoReferencia, string idEmpresa)
        {
            var listaQuartos = new List<int>();
            // With an empty grouping reference, the room list joins the rooms of all active
            // groupings. Rooms found in several groupings appear more than once.
            if (HelperIEnumerable.IsEmpty(agrupamentoReferencia))
            {
                var enumerable = _agrupamentoQuartoRepositoryRead.GetByFields(x => x.Ativo);
                listaQuartos.AddRange(enumerable.SelectMany((AgrupamentoQuarto x) => x.Quartos));
            }
            else
            {
                // A given reference loads only that grouping, whether or not it is active.
                var agrupamentoQuarto = _agrupamentoQuartoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(agrupamentoReferencia));
                listaQuartos.AddRange(agrupamentoQuarto.Quartos);
            }
            var specification = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);
            // The filters chain as follows: active for the company, status 5, room number in
            // listaQuartos, then a date range from midnight of dataInicial to dataFinal passed
            // through ToFinalDia.
            var obj = await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorData(HospedagemSpecifications.PorNumerosQuarto(HospedagemSpecifications.PorStatus(specification, 5), listaQuartos), dataInicial.Date, dataFinal.ToFinalDia()));
            var list = new List<HospedagemRelatorioDto>();
            foreach (var item in obj)
            {
                // If any history title contains "check-out" (case-sensitive), the report uses the
                // real lodging dates; otherwise it uses the forecast check-in and check-out.
                // Cancellation date, user, observation and previous situation all come from the
                // last history entry.
                var hospedagemRelatorioDto = new HospedagemRelatorioDto
                {
                    Quarto = item.Quarto,
                    DataInicial = (item.Historicos.Any((HistoricoHospedagem x) => x.Titulo.Contains("check-out")) ? item.DataInicialHospedagem : item.PrevisaoCheckIn),
                    DataFinal = (item.Historicos.Any((HistoricoHospedagem x) => x.Titulo.Contains("check-out")) ? item.DataFinalHospedagem : item.PrevisaoCheckOut),
                    DataCancelamento = item.Historicos.Last().DataAlteracao,
                    UsuarioCancelamento = HelperString.ToStringEmptyWhenNull(item.Historicos.Last().Usuario),
                    NomeHospedes = string.Join(", ", item.Hospedes.Select((ClienteComanda x) => x.PessoaNome)),
                    TotalHospedes = item.QuantidadeHospedes,
                    Observacao = HelperString.ToStringEmptyWhenNull(item.Historicos.Last().Observacao),
                    Situacao = item.Historicos.Last().SituacaoAntiga
                };
                list.Add(hospedagemRelatorioDto);
            }
            return list;
        }
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataCheckout(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var specification = EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa);
            // Unlike the cancelled report, the dates go to PorDataCheckOut unchanged, with no
            // day-start or day-end adjustment.
            var obj = await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorDataCheckOut(specification, dataInicial, dataFinal));
            var list = new List<HospedagemRelatorioDto>();
            foreach (var item in obj)
            {
                // The marker title here is "atualizar", not "check-out". TotalDiaria sums every
                // daily value and TotalQuantidadeDiarias counts them all, whatever their dates.
                var hospedagemRelatorioDto = new HospedagemRelatorioDto
                {
                    Quarto = item.Quarto,
                    DataInicial = (item.Historicos.Any((HistoricoHospedagem x) => x.Titulo.Contains("atualizar")) ? item.DataInicialHospedagem : item.PrevisaoCheckIn),
                    DataFinal = (item.Historicos.Any((HistoricoHospedagem x) => x.Titulo.Contains("atualizar")) ? item.DataFinalHospedagem : item.PrevisaoCheckOut),
                    DataCancelamento = item.Historicos.Last().DataAlteracao,
                    UsuarioCancelamento = HelperString.ToStringEmptyWhenNull(item.Historicos.Last().Usuario),
                    NomeHospedes = string.Join(", ", item.Hospedes.Select((ClienteComanda x) => x.PessoaNome)),
                    TotalHospedes = item.QuantidadeHospedes,
                    Observacao = HelperString.ToStringEmptyWhenNull(item.Historicos.Last().Observacao),
                    Situacao = item.Historicos.Last().SituacaoAntiga,
                    TotalPrePagamento = item.TotalPrePagamento,
                    TotalDiaria = item.ValoresDiaria.Sum((PeriodoPrecoHospedagem x) => x.Valor),
                    TotalQuantidadeDiarias = item.ValoresDiaria.Count()
                };
                list.Add(hospedagemRelatorioDto);
            }
            return list;
        }
        public async Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorPeriodoOcupacaoDiario(DateTime dataInicial, DateTime dataFinal, string idEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            // Only lodgings with at least one history entry whose new situation is exactly
            // "Ocupado" are kept.
            var obj = (from x in await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorPeriodo(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal))
                where x.Historicos.Any((HistoricoHospedagem c) => c.SituacaoNova == "Ocupado")
                select x).ToListEmptyWhenNull();
            var list = new List<HospedagemRelatorioDto>();
            foreach (var item in obj)
            {
                var flag = item.Historicos.Any((HistoricoHospedagem x) => x.Titulo.Contains("check-out"));
                // A checked-out lodging is skipped only when both its start and its end fall
                // outside the range. With a range of 10–20, a stay of 5–25 is skipped even though
                // it spans the range, while a stay of 5–15 is kept. Lodgings not yet checked out
                // are always kept.
                if (flag && ((item.DataInicialHospedagem < dataInicial || item.DataInicialHospedagem > dataFinal) && (item.DataFinalHospedagem < dataInicial || item.DataFinalHospedagem > dataFinal)))
                {
                    continue;
                }
                try
                {
                    // For an open lodging, DataFinal is the report's dataFinal and TotalDiaria is
                    // TotalPrePagamento. For a finished one, TotalDiaria sums only the daily
                    // values dated within the range, inclusive. The count is always limited to the
                    // range, and Observacao comes from the lodging, not the history.
                    var hospedagemRelatorioDto = new HospedagemRelatorioDto
                    {
                        Quarto = item.Quarto,
                        DataInicial = item.DataInicialHospedagem,
                        DataFinal = (flag ? item.DataFinalHospedagem : dataFinal),
                        DataCancelamento = item.Historicos.Last().DataAlteracao,
                        UsuarioCancelamento = HelperString.ToStringEmptyWhenNull(item.Historicos.Last().Usuario),
                        NomeHospedes = string.Join(", ", item.Hospedes.Select((ClienteComanda x) => x.PessoaNome)),
                        TotalHospedes = item.QuantidadeHospedes,
                        Observacao = HelperString.ToStringEmptyWhenNull(item.Observacao),
                        Situacao = (flag ? "Finalizado" : "Ocupado"),
                        TotalPrePagamento = item.TotalPrePagamento,
                        TotalDiaria = (flag ? item.ValoresDiaria.Where((PeriodoPrecoHospedagem x) => x.Data <= dataFinal && x.Data >= dataInicial).Sum((PeriodoPrecoHospedagem x) => x.Valor) : item.TotalPrePagamento),
                        TotalQuantidadeDiarias = item.ValoresDiaria.Count((PeriodoPrecoHospedagem x) => x.Data <= dataFinal && x.Data >= dataInicial)
                    };
                    list.Add(hospedagemRelatorioDto);
                }
                catch (Exception ex)
                {
                    // The exception is written to the console and rethrown with "throw;", which
                    // keeps the original stack trace, so the report fails as a whole.
                    Console.WriteLine(ex);
                    throw;
                }
            }
            return list;
        }
    }
}
