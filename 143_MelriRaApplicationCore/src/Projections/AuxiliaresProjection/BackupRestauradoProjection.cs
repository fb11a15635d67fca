/*
 * Turns restored-backup entities into DTOs. ProjectAsDto copies the fields and returns a
 * BackupRestauradoDtoNull marker for a null entity, and ProjectAsCollectionDto maps each item
 * through it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Backups;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class BackupRestauradoProjection
    {
        public static BackupRestauradoDto ProjectAsDto(this BackupRestaurado obj)
        {
            if (obj.IsNotNull())
            {
                // The name is lower-cased and then passed to PrimeiraLetraMaiuscula; a null name
                // short-circuits the whole null-conditional chain, so NomeUsuario stays null.
                var entityBaseDto = new BackupRestauradoDto
                {
                    NomeUsuario = obj.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull(),
                    Backup = obj.Backup.ToStringEmptyWhenNull(),
                    Computador = obj.Computador.ToStringEmptyWhenNull(),
                    DataHora = obj.DataHora,
                };

                return (BackupRestauradoDto)entityBaseDto.ProjectedAsDto(obj);
            }

            return new BackupRestauradoDtoNull();
        }

        public static IEnumerable<BackupRestauradoDto> ProjectAsCollectionDto(this IEnumerable<BackupRestaurado> objs)
        {
            var backups = objs.ToListEmptyWhenNull();
            // Covariance lets the empty marker-typed sequence be returned as
            // IEnumerable<BackupRestauradoDto>.
            if (!backups.Any()) return Enumerable.Empty<BackupRestauradoDtoNull>();

            // Select is lazy, so items are projected again on each enumeration.
            return backups.Select(ProjectAsDto);
        }
    }
}
