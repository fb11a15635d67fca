/*
 * Lists FNRH objects for the user's company within an inclusion date range and queues chosen
 * objects for another synchronization. SetarSincronizarConsultarNovamente loads the entities named
 * by the DTO ids in one batch, copies each DTO's stay period onto its entity, flags the period for
 * update, marks the entity unsynchronized and writes it back.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoDominio;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GestaoSincronizacaoFNRHAppService : IGestaoSincronizacaoFNRHAppService
    {
        private readonly IRepositoryRead<ObjetoFNRH> _objetoFNRHRepositoryRead;
        private readonly IRepositoryWrite<ObjetoFNRH> _objetoFNRHRepositoryWrite;

        public GestaoSincronizacaoFNRHAppService(
            IRepositoryRead<ObjetoFNRH> objetoFNRHRepositoryRead, 
            IRepositoryWrite<ObjetoFNRH> objetoFNRHRepositoryWrite)
        {
            _objetoFNRHRepositoryRead = objetoFNRHRepositoryRead;
            _objetoFNRHRepositoryWrite = objetoFNRHRepositoryWrite;
        }

        public async Task<IEnumerable<ObjetoZenrizoFNRHDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Unlike the other lookups, the company id is parsed with ObjectId.Parse rather than
            // HelperObjectId.TryParseReferencia.
            var objetos = await _objetoFNRHRepositoryRead.FindAsync(
                ObjetoFNRHSpecifications.PorDataInclusao(ObjetoFNRHSpecifications.PorEmpresa(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa)), dataInicial, dataFinal));

            // Sorting happens on the projected DTOs, by their Id values.
            return GestaoSincronizacaoFNRHProjection.ProjectedAsCollectionDto(objetos).OrderByDescending(x => x.Id);
        }

        public void SetarSincronizarConsultarNovamente(IEnumerable<ObjetoZenrizoFNRHDto> objetos)
        {
            var objetosFNRH = _objetoFNRHRepositoryRead.GetIn(x => x.Id, objetos.Select(x => { return HelperObjectId.TryParseReferencia(x.Id); }));

            // When none of the given ids match a stored object, nothing is updated.
            if (!objetosFNRH.Any())
                return;

            foreach (var objetoFNRH in objetosFNRH)
            {
                // DTO ids are compared with the entity's ObjectId as strings; if two DTOs share an
                // id, only the first one's period is used.
                var objetoFNRHDto = objetos.Where(x => x.Id == objetoFNRH.Id.ToString()).FirstOrDefault();

                objetoFNRH.AtualizarPeriodoHospedagem(objetoFNRHDto.PeriodoInicio, objetoFNRHDto.PeriodoFim);
                objetoFNRH.SetarAtualizarPeriodoHospedagem();

                // The period is set and flagged before the entity is marked unsynchronized, and
                // the object returned by SetarNaoSincronizado is the one that gets written.
                var objetoFnrhSincronizar = objetoFNRH.SetarNaoSincronizado();

                _objetoFNRHRepositoryWrite.Update(objetoFnrhSincronizar);
            }
        }
    }
}
