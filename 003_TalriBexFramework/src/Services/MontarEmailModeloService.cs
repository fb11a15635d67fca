/*
 * Fetches EmailModelo conversion records from IEmailModeloAppService and projects each through
 * EmailModeloProjection into a Persistent<EmailModelo>. The save path adds the domain objects to
 * the write repository, then loads matching EmailModeloDb entries into InformacaoSalva. Existing
 * rows are not deleted before the add.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.Framework.Projections.Configuracoes;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarEmailModeloService : IMontarEmailModeloService
    {
        private readonly IEmailModeloAppService _emailModeloAppService;
        private readonly IRepositoryBaseWrite<EmailModelo> _emailModeloRepositoryWrite;

        public MontarEmailModeloService(IEmailModeloAppService emailModeloAppService, 
                                   IRepositoryBaseWrite<EmailModelo> emailModeloRepositoryWrite)
        {
            _emailModeloAppService = emailModeloAppService;
            _emailModeloRepositoryWrite = emailModeloRepositoryWrite;
        }

        #region Private

        private EmailModelo RetornaObjetoEmailModelo(EmailModeloConversao emailModeloConversao)
        {
            return EmailModeloProjection.RetornaObjetoEmailModelo(emailModeloConversao);
        }

        #endregion

        public async Task<IEnumerable<Persistent<EmailModelo>>> MontarListaEmailModelos()
        {
            var emailModelos = await _emailModeloAppService.ObterListaDeEmailModelos();

            // Starts as an empty placeholder and is reassigned inside the task. Awaiting that task
            // before returning makes sure the caller gets the built list.
            IEnumerable<Persistent<EmailModelo>> emailModelosDomain = Enumerable.Empty<Persistent<EmailModelo>>();

            await Task.Factory.StartNew(() =>
            {
                // Each Persistent keeps the conversion's Id as its identifier. ToList forces the
                // projection to run inside the task rather than later, when the caller enumerates.
                emailModelosDomain = emailModelos.Select(emailModeloConversao => new Persistent<EmailModelo>(emailModeloConversao.Id, RetornaObjetoEmailModelo(emailModeloConversao))).ToList();
            });

            return emailModelosDomain;
        }

        public async Task SalvarListaEmailModelos(IEnumerable<Persistent<EmailModelo>> emailModelos)
        {
            // Empty input returns before touching the repository or the cache.
            if (!emailModelos.Any()) return;

            await _emailModeloRepositoryWrite.AddAsync(emailModelos.Select(p => p.Obj));

            // Runs only after AddAsync finishes. Each entry holds the object's Id as a string, the
            // Persistent identifier and Descricao.
            InformacaoSalva.Init().CarregarEmailModelos(emailModelos
                                                        .Select(persistent =>
                                                            {
                                                                return new Database.Models.EmailModeloDb(persistent.Obj.Id.ToString(), 
                                                                                                         persistent.Identificador, 
                                                                                                         persistent.Obj.Descricao);
                                                            })
                                                         .ToList());
        }

    }
}
