/*
 * Reads printers through the printer app service, converts each one to an Impressora domain object
 * wrapped with its source Id, and writes them through the repository. After a non-empty write,
 * each saved printer's Id is registered against its source identifier in InformacaoSalva. Building
 * and saving are separate calls, and unlike the group service, no state is kept between them.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Impressoras;
using TalriBex.Framework.Projections.ProdutosEServicos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarImpressoraService : IMontarImpressoraService
    {
        private readonly IImpressoraAppService _impressoraAppService;
        private readonly IRepositoryWrite<Impressora> _impressoraRepositoryWrite;
        public MontarImpressoraService(IImpressoraAppService impressoraAppService,
            IRepositoryWrite<Impressora> impressoraRepositoryWrite)
        {
            _impressoraAppService = impressoraAppService;
            _impressoraRepositoryWrite = impressoraRepositoryWrite;
        }
        private Impressora RetornaObjetoImpressora(ImpressoraConversao impressoraConversao)
        {
            return ImpressoraProjection.RetornaObjetoImpressora(impressoraConversao);
        }
        public async Task<IEnumerable<Persistent<Impressora>>> MontarListaImpressoras()
        {
            var impressoras = await _impressoraAppService.ObterListaDeImpressoras();
            var impressorasDomain = Enumerable.Empty<Persistent<Impressora>>();

            // The projection runs on a thread-pool task, and ToList materializes it, so the same
            // Impressora objects are saved and later read for their Ids.
            await Task.Factory.StartNew(() => {
                impressorasDomain = impressoras.Select(RetornaPersistentImpressora).ToList();
            });

            return impressorasDomain;
        }

        public async Task SalvarListaImpressoras(IEnumerable<Persistent<Impressora>> impressoras)
        {
            // An empty list skips both the write and the registration. The sequence is enumerated
            // three times.
            if (!impressoras.Any()) return;

            await _impressoraRepositoryWrite.AddAsync(impressoras.Select(g => g.Obj));

            // Pairs each wrapper with its Impressora, then builds an ImpressoraDb from the
            // object's Id as a string and the wrapper's Identificador.
            InformacaoSalva.Init().CarregarImpressora(impressoras.Select(g => new { persisent = g, impressora = g.Obj})
                .Select(persisent => new ImpressoraDb(persisent.impressora.Id.ToString(), persisent.persisent.Identificador)).ToList());
        }      
        private Persistent<Impressora> RetornaPersistentImpressora(ImpressoraConversao impressoraConversao)
        {
            return new Persistent<Impressora>(impressoraConversao.Id, RetornaObjetoImpressora(impressoraConversao));
        }
    }
}
