/*
 * Loads Rz records from the service layer and returns them converted by RegistroRzProjection. Each
 * call fetches again, since no state is kept beyond the injected service.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.RegistrosRz;
using TalriBex.FrameworkG5.Projections.RegistrosRz;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class RegistroRzAppService : IRegistroRzAppService
    {
        private readonly IRegistroRzService _registroRzService;
        
        public RegistroRzAppService(IRegistroRzService registroRzService)
        {
            _registroRzService = registroRzService;
        }

        public async Task<IEnumerable<RegistroRzConversao>> ObterListaRegistrosRz()
        {
            var registrosRz = await _registroRzService.ObterListaRegistrosRz();
            
            // The whole fetched list goes through ProjectModelAsConversao in one call.
            return RegistroRzProjection.ProjectModelAsConversao(registrosRz);
        }
    }
}
