/*
 * Loads the configuration for the identified user and projects it to the mobile DTO inside an
 * ApiData wrapper. The synchronous repository read runs on a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Configuracoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class ConfiguracaoMobileAppService : IConfiguracaoMobileAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public ConfiguracaoMobileAppService(IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// On any exception from the read or the projection, only the message is stored, Data stays
        /// unset and nothing is logged, so callers must check Exception to detect failure.
        /// </summary>
        public async Task<ApiData<ConfiguracaoMobileDto>> Obter(IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ConfiguracaoMobileDto>();

            try
            {
                var configuracao = await Task.Factory.StartNew(() =>
                {
                    return _configuracaoRepositoryRead.Get(usuarioIdentity);
                });

                result.Data = ConfiguracaoMobileProjection.ProjectedAsMobileDto(configuracao);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }
    }
}
