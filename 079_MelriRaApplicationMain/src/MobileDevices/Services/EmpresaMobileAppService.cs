/*
 * Builds the company list for mobile clients from two reads: every person matching the emitter
 * specification, then the configurations whose company reference is one of those emitters' ids.
 * Both sets go to a projection that yields the DTOs, wrapped in an ApiData envelope. Failures are
 * reported in the envelope rather than thrown.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;

#endregion

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class EmpresaMobileAppService : IEmpresaMobileAppService
    {
        #region Repositories

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        #endregion

        public EmpresaMobileAppService(IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public async Task<ApiData<IEnumerable<EmpresaMobileDto>>> Obter()
        {
            var result = new ApiData<IEnumerable<EmpresaMobileDto>>();
            try
            {
                // Page 1 with int.MaxValue as page size returns all matching emitters in one page,
                // sorted ascending.
                var pagePessoa = await _pessoaRepositoryRead
                    .Find(PessoaSpecifications.PorEmitente(), string.Empty, 1, int.MaxValue,
                        SortType.Ascending);

                // Filters configurations by EmpresaReferencia against the emitter ids.
                var inConfiguracao = _configuracaoRepositoryRead
                    .GetIn(configuracao => configuracao.EmpresaReferencia,
                        pagePessoa.Lista.Select(emitente => emitente.Id));


                result.Data = EmpresaMobileProjection.ProjectedAsCollectionMobileDto(pagePessoa.Lista,
                    inConfiguracao);
            }
            catch (Exception e)
            {
                // Only the message is kept, and Data stays unassigned, so callers must check
                // Exception.
                result.Exception = e.Message;
            }
            return result;
        }
    }
}
