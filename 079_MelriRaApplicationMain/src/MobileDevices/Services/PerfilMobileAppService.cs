/*
 * Loads every Perfil record through a read-only repository and returns them as mobile DTOs inside
 * an ApiData envelope. Errors are not thrown to the caller; the exception message is put into the
 * envelope instead.
 */
#region using directives

using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class PerfilMobileAppService : IPerfilMobileAppService
    {
        private readonly IRepositoryRead<Perfil> _perfilRepositoryRead;
        public PerfilMobileAppService(IRepositoryRead<Perfil> perfilRepositoryRead)
        {
            _perfilRepositoryRead = perfilRepositoryRead;
        }

        /// <summary>
        /// Callers should check Exception on the returned envelope, because a failed read still
        /// completes normally.
        /// </summary>
        public async Task<ApiData<IEnumerable<PerfilMobileDto2>>> Obter()
        {
            var result = new ApiData<IEnumerable<PerfilMobileDto2>>();
            try
            {
                // The specification applies no filter, so every stored profile is read; the
                // result's Lista is projected next.
                var perfil = await _perfilRepositoryRead.Find(EntitySpecification<Perfil>.All(), string.Empty);
                result.Data = PerfilMobileProjection.ProjectedAsCollectionMobileDto(perfil.Lista);
            }
            catch (Exception e)
            {
                // Only the message is kept, so the exception type and stack trace are lost, and
                // Data is never assigned on this path.
                result.Exception = e.Message;
            }
            return result;
        }
    }
}
