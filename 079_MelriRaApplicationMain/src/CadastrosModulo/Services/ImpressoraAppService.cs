/*
 * Serves printer records (Impressora) as production environments and manages per-day closing-time
 * overrides stored as SobreposicaoFechamento records. Active environments are read through the
 * inherited read repository. The API variant adds to each DTO the latest override that has not yet
 * expired, formatted as HH:mm. EstenderHorario checks an ObjectId and a time of day, works out the
 * next time that clock time occurs, and then either updates today's override for that environment
 * or adds a new one. Both API methods catch any exception and return its message in
 * ApiData.Exception instead of throwing.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class ImpressoraAppService : CrudAppService<Impressora, ImpressoraDto>, IImpressoraAppService
    {
        /// <summary>
        /// Read and write repositories for override records, kept apart from the inherited printer
        /// repositories.
        /// </summary>
        private readonly IRepositoryRead<SobreposicaoFechamento>
          _sobreposicaoFechamentoRepositoryRead;
        private readonly IRepositoryWrite<SobreposicaoFechamento>
            _sobreposicaoFechamentoRepositoryWrite;

        public ImpressoraAppService(IRepositoryRead<Impressora> impressoraRepositoryRead,
            IRepositoryWrite<Impressora> impressoraRepositoryWrite,
            IRepositoryRead<SobreposicaoFechamento> sobreposicaoFechamentoRepositoryRead,
            IRepositoryWrite<SobreposicaoFechamento> sobreposicaoFechamentoRepositoryWrite) : base(impressoraRepositoryRead,
                                                                           impressoraRepositoryWrite)
        {
            _sobreposicaoFechamentoRepositoryRead = sobreposicaoFechamentoRepositoryRead;
            _sobreposicaoFechamentoRepositoryWrite = sobreposicaoFechamentoRepositoryWrite;
        }

        protected override Impressora Morfar(ImpressoraDto dto)
            => ImpressoraProjection.Morfar(dto);

        protected override ImpressoraDto Projetar(Impressora objeto)
            => ImpressoraProjection.ProjectedAsDto(objeto);

        protected override IEnumerable<ImpressoraDto> Projetar(IEnumerable<Impressora> lista)
            => ImpressoraProjection.ProjectedAsCollectionDto(lista);

        /// <summary>
        /// Returns only active environments and carries no override information.
        /// </summary>
        public async Task<IEnumerable<ImpressoraDto>> ObterAmbientesProducao()
           => ImpressoraProjection.ProjectedAsCollectionDto(await _repositoryRead.FindAsync(EntitySpecification<Impressora>.Ativo()));

        public async Task<ApiData<IEnumerable<ImpressoraDto>>> ObterAmbientesProducaoApi()
        {
            var result = new ApiData<IEnumerable<ImpressoraDto>>();
            try
            {
                var ambientesProducao = ImpressoraProjection.ProjectedAsCollectionDto(await _repositoryRead.FindAsync(EntitySpecification<Impressora>.Ativo()))
                    .ToListEmptyWhenNull();

                // An override counts as in effect while its end time is now or later, compared in
                // local server time.
                var agora = DateTime.Now;

                // Live overrides are loaded once and then matched in memory for each environment.
                var sobreposicoes = _sobreposicaoFechamentoRepositoryRead.Find(new DirectSpecification<SobreposicaoFechamento>(x => x.SobreporFechamentoAte >= agora))
                    .ToListEmptyWhenNull();

                foreach (var dto in ambientesProducao)
                {
                    // Matches on the ObjectId's string form against the DTO Id. When several
                    // overrides apply, the latest end time wins, e.g. 18:00 and 22:30 give
                    // "22:30".
                    var sobreposicao = sobreposicoes
                        .Where(x => x.AmbienteReferencia.ToString() == dto.Id)
                        .OrderByDescending(x => x.SobreporFechamentoAte)
                        .FirstOrDefault();

                    if (sobreposicao != null)
                    {
                        // Only the clock time is shown, so an override that runs past midnight
                        // shows its hour without the date.
                        dto.SobreporFechamentoHoje = sobreposicao.SobreporFechamentoAte.ToString("HH\\:mm");
                    }
                }

                result.Data = ambientesProducao;
            }
            catch (Exception ex)
            {
                // On failure Data is not assigned, and only the message is returned.
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task.
        /// </summary>
        public Task<ApiData<bool>> EstenderHorario(string ambienteProducaoReferencia, string fechamento)
        {
            var result = new ApiData<bool>();
            try
            {
                if (!ObjectId.TryParse(ambienteProducaoReferencia, out var ambienteReferencia))
                {
                    throw new Exception("Ambiente de produção inválido.");
                }

                // Rejects unparseable text, negative spans and spans of one day or more, such as
                // "1.02:00".
                if (!TimeSpan.TryParse(fechamento, out var horarioFechamento) || horarioFechamento < TimeSpan.Zero || horarioFechamento >= TimeSpan.FromDays(1))
                {
                    throw new Exception("Horário de fechamento inválido. Use o formato HH:mm.");
                }

                var agora = DateTime.Now;
                // Targets today's date at the given time. For example, at 23:10 the input "23:30"
                // gives today 23:30, while "01:30" is already past and moves to tomorrow 01:30. A
                // time equal to now also moves to tomorrow.
                var sobreposicaoAte = agora.Date + horarioFechamento;

                if (sobreposicaoAte <= agora)
                {
                    sobreposicaoAte = sobreposicaoAte.AddDays(1);
                }

                // Overrides are keyed by environment and today's date, so a second call on the
                // same day replaces the end time instead of adding a record.
                var especificacao = new DirectSpecification<SobreposicaoFechamento>(x => x.AmbienteReferencia == ambienteReferencia && x.Data == agora.Date);
                var sobreposicao = _sobreposicaoFechamentoRepositoryRead.FindOne(especificacao);

                if (sobreposicao != null)
                {
                    _sobreposicaoFechamentoRepositoryWrite.Update(sobreposicao.AtualizarFechamento(sobreposicaoAte));
                }
                else
                {
                    _sobreposicaoFechamentoRepositoryWrite.Add(new SobreposicaoFechamento(ambienteReferencia, agora.Date, sobreposicaoAte));
                }

                // True is set only when every step above completed without an exception.
                result.Data = true;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return Task.FromResult(result);
        }
    }
}
