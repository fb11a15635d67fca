/*
 * Retrieves the e-mail templates from the service layer and converts them into
 * EmailModeloConversao models through EmailModeloProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.FrameworkG5.Projections.Configuracoes;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class EmailModeloAppService : IEmailModeloAppService
    {
        private readonly IEmailModeloService _emailModeloService;

        public EmailModeloAppService(IEmailModeloService emailModeloService)
        {
            _emailModeloService = emailModeloService;
        }

        /// <summary>
        /// The service is asked on every call with no caching, and the projection receives the
        /// complete awaited list in one call.
        /// </summary>
        public async Task<IEnumerable<EmailModeloConversao>> ObterListaDeEmailModelos()
        {
            var emails = await _emailModeloService.ObterListaEmailModelos();

            return EmailModeloProjection.ProjectListModelAsConversao(emails);
        }
    }
}
