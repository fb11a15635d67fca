/*
 * Lets a user list the ObjetoZenrizoDominio synchronization records of their own company within an
 * inclusion-date range, and mark chosen records to be processed again. Listing applies the company
 * and date filters in the repository query and then projects the results to DTOs. Marking loads
 * the records by id and writes each one back after resetting it, and the reset chosen depends on
 * whether the record already has an IdDominio.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoDominio;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.ZenrizoDominio;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GestaoSincronizacaoDominioAppService : IGestaoSincronizacaoDominioAppService
    {
        private readonly IRepositoryRead<ObjetoZenrizoDominio> _objetoZenrizoDominioRepositoryRead;
        private readonly IRepositoryWrite<ObjetoZenrizoDominio> _objetoZenrizoDominioRepositoryWrite;

        public GestaoSincronizacaoDominioAppService(IRepositoryRead<ObjetoZenrizoDominio> objetoZenrizoDominioRepositoryRead,
            IRepositoryWrite<ObjetoZenrizoDominio> objetoZenrizoDominioRepositoryWrite)
        {
            _objetoZenrizoDominioRepositoryRead = objetoZenrizoDominioRepositoryRead;
            _objetoZenrizoDominioRepositoryWrite = objetoZenrizoDominioRepositoryWrite;
        }

        public async Task<IEnumerable<ObjetoZenrizoDominioDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity)
        {
            // The company filter is the base specification and the date range is layered on top of
            // it, so only the caller's company records inside the range are returned.
            var registros = await _objetoZenrizoDominioRepositoryRead.FindAsync(
                ObjetoZenrizoDominioSpecifications
                    .PorDataInclusao(
                        EntityBaseEmpresaSpecification<ObjetoZenrizoDominio>.PorEmpresa(usuarioIdentity.IdEmpresa),
                        dataInicial, dataFinal));

            // Ordering by the ObjectId before projection puts newer records first, because an
            // ObjectId begins with its creation timestamp.
            return GestaoSincronizacaoDominioProjection.ProjectedAsCollectionDto(registros.OrderByDescending(x => x.Id));
        }

        public void SetarSincronizarConsultarNovamente(IEnumerable<string> ids)
        {
            var registros = _objetoZenrizoDominioRepositoryRead
                .GetIn<ObjectId>(x => x.Id, ids.Select(x => HelperObjectId.TryParseReferencia(x)));

            // An empty lookup ends the call with no writes.
            if (!registros.Any())
                return;

            foreach (var evento in registros)
            {
                // Records without an IdDominio go through Limpar and the rest through Consultar,
                // and each result is saved with its own Update call.
                _objetoZenrizoDominioRepositoryWrite.Update(evento.IdDominio.IsNullOrEmpty() ? evento.Limpar() : evento.Consultar());
            }
        }
    }
}
