/*
 * Converts Departamento entities to DTOs and mobile DTOs, and DTOs back to entities. The
 * collection methods turn their input into a list and map each item through the single-item
 * methods. A missing entity becomes a DTO object instead of null. Morfar rebuilds the entity
 * through the fluent factory, and returns null when given the null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class DepartamentoProjection
    {
        public static DepartamentoDto ProjectedAsDto(this Departamento departamento)
        {
            // A missing entity yields a DepartamentoDtoNull. Otherwise Descricao is set here, the
            // new DTO is passed with the entity to EntityProjection, and its result is cast back
            // to DepartamentoDto.
            return !departamento.IsNull() ?
                (DepartamentoDto)EntityProjection.ProjectedAsDto(new DepartamentoDto
                {
                    Descricao = departamento.Descricao.ToStringEmptyWhenNull()
                }, departamento) : new DepartamentoDtoNull();
        }

        public static IEnumerable<DepartamentoDto> ProjectedAsCollectionDto(this IEnumerable<Departamento> departamentos)
        {
            var lisItensDepartamentos = departamentos.ToListEmptyWhenNull();
            // Select is deferred, so each item is projected only when the result is enumerated. An
            // empty input gives an empty list typed by the null DTO.
            return lisItensDepartamentos.Any() ? lisItensDepartamentos.Select(ProjectedAsDto)
                    : new List<DepartamentoDtoNull>();
        }

        public static Departamento Morfar(this DepartamentoDto departamentoDto)
        {

            if (!departamentoDto.Is<DepartamentoDtoNull>())
            {
                // Id and Versao are copied back together with the data fields, so a DTO made by
                // ProjectedAsDto comes back with the same identifiers.
                return FluentFactory<DepartamentoFactory>
                    .Init()
                    .SetarDescricao(departamentoDto.Descricao)
                    .SetarAtivo(departamentoDto.Ativo)
                    .SetarId(departamentoDto.Id)
                    .SetarVersao(departamentoDto.Versao)
                    .Criar();
            }

            return null;
        }

        public static DepartamentoMobileDto ProjectedAsMobileDto(this Departamento departamento)
        {
            try
            {
                // A missing entity gives an empty mobile DTO, not a null-object type.
                if (departamento.IsNull())
                    return new DepartamentoMobileDto();

                return new DepartamentoMobileDto
                {
                    Id = departamento.Id.ToString(),
                    Ativo = departamento.Ativo,
                    Descricao = departamento.Descricao
                };
            }
            catch (Exception)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                // The entity Id is logged and the exception is then rethrown unchanged. The
                // collection version projects lazily, so such an exception appears while its
                // result is enumerated.
                LoggerFactory.CreateLog().LogError(string.Format("Departamento ID: {0}", departamento.Id));
                throw;
            }
        }

        public static IEnumerable<DepartamentoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Departamento> departamentos)
        {
            var lsDepartamentos = departamentos.ToListEmptyWhenNull();
            return lsDepartamentos.Any() ?
                lsDepartamentos.Select(ProjectedAsMobileDto) : Enumerable.Empty<DepartamentoMobileDto>();
        }

    }
}
