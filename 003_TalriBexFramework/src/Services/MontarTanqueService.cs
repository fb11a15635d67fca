/*
 * Loads tank records through the tank app service and turns each into a domain Tanque wrapped in
 * Persistent with the record's Id. It also writes such a list to the tank write repository and
 * then refreshes shared state. Saving runs in a fixed order: the repository insert, then the
 * TanqueDb rows given to InformacaoSalva, then the tank and pump lookups stored on
 * InformacaoPadrao.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Tanques;
using TalriBex.Framework.Projections.Tanques;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;

namespace TalriBex.Framework.Services
{
    public class MontarTanqueService : IMontarTanqueService
    {
        private readonly ITanqueAppService _tanqueAppService;
        private readonly ITanqueRepositoryWrite _tanqueRepositoryWrite;

        public MontarTanqueService(ITanqueAppService tanqueAppService, ITanqueRepositoryWrite tanqueRepositoryWrite)
        {
            _tanqueAppService = tanqueAppService;
            _tanqueRepositoryWrite = tanqueRepositoryWrite;
        }

        private Tanque RetornaObjetoTanque(TanqueConversao tanqueConversao)
        {
            return TanqueProjection.RetornaObjetoTanque(tanqueConversao);
        }

        public async Task<IEnumerable<Persistent<Tanque>>> MontarListaTanques()
        {
            var tanques = await _tanqueAppService.ObterListaDeTanques();
            IEnumerable<Persistent<Tanque>> tanquesDomain = Enumerable.Empty<Persistent<Tanque>>();
            // ToList runs inside the started task, so the whole list is built on the pool thread
            // and stored in the captured variable before the await resumes. Without it, the Select
            // would stay lazy and run on the caller later.
            await Task.Factory.StartNew(() =>
            {
                tanquesDomain = tanques.Select(MontarTanqueDomain).ToList();
            });

            return tanquesDomain;
        }

        public async Task SalvarListaTanques(IEnumerable<Persistent<Tanque>> tanques)
        {
            // An empty input skips the insert and leaves both InformacaoSalva and InformacaoPadrao
            // unchanged.
            if (!tanques.Any())
                return;

            // The insert is awaited first, so if it throws, none of the state below is loaded.
            await _tanqueRepositoryWrite.AddAsync(tanques.Select(f => f.Obj));

            InformacaoSalva.Init().CarregarTanques(tanques.Select(persistent => new TanqueDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.Obj.Numero, persistent.Obj.Descricao)).ToList());
            // Each tank is keyed to the array of its pump numbers. For example, a tank with pumps
            // 1 and 2 gives the entry tank -> [1, 2]. The assignment replaces any earlier lookup.
            var tanquesPadrao = tanques.Select(t => t.Obj).ToLookup(t => t, t => t.Bombas.Select(b => b.Numero).ToArray());
            InformacaoPadrao.Tanques = tanquesPadrao;

            // Flattens the pumps of every tank and keys each one to the array of its nozzle
            // numbers.
            var bombasPadrao = tanques.SelectMany(t => t.Obj.Bombas)
                .ToLookup(b => b, b => b.Bicos.Select(bi => bi.Numero).ToArray());
            InformacaoPadrao.Bombas = bombasPadrao;
        }

        private Persistent<Tanque> MontarTanqueDomain(TanqueConversao tanqueConversao)
        {
            return new Persistent<Tanque>(tanqueConversao.Id, RetornaObjetoTanque(tanqueConversao));
        }

    }
}
