/*
 * Builds the CFOP list by mapping, with MapperProjectionCfop, the update data that
 * InfraLerAtualizacao returns for "AdministradorG4". The list is kept on the instance, so later
 * calls skip the read.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.Infra;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.Cfops;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class CfopService : ICfopService
    {
        private IEnumerable<Cfop> _cfops;

        public async Task<IEnumerable<Cfop>> ObterListaDeCfops()
        {
            if(_cfops.IsNotNull())
            {
                return _cfops;
            }

            var mapper = new MapperProjectionCfop();
            
            // Task.FromResult only wraps a synchronous read, so awaiting it adds no real
            // asynchrony.
            _cfops = mapper.Map(await Task.FromResult(InfraLerAtualizacao.ObterDadosAtualizacao("AdministradorG4")));
            
            return _cfops;
        }
    }
}
