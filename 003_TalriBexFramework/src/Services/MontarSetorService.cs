/*
 * Builds Persistent<Setor> wrappers from converted sector records and saves them.
 * MontarListaSetores fetches records through ISetorAppService and converts each one on a
 * background task using SetorProjection. SalvarListaSetores adds the entities through the write
 * repository, then passes SetorDb rows to InformacaoSalva's CarregarSetor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.ProdutosEServicos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarSetorService : IMontarSetorService
    {
        private readonly ISetorAppService _setorAppService;
        private readonly IRepositoryWrite<Setor> _setorRepositoryWrite;

        public MontarSetorService(ISetorAppService setorAppService, IRepositoryWrite<Setor> setorRepositoryWrite)
        {
            _setorAppService = setorAppService;
            _setorRepositoryWrite = setorRepositoryWrite;
        }

        private Setor RetornaObjetoSetor(Models.Cadastros.Setores.SetorConversao setorConversao)
        {
            return SetorProjection.RetornaObjetoSetor(setorConversao);
        }

        public async Task<IEnumerable<Persistent<Setor>>> MontarListaSetores()
        {
            IEnumerable<Models.Cadastros.Setores.SetorConversao> setores;
            IEnumerable<Persistent<Setor>> setoresDomain = Enumerable.Empty<Persistent<Setor>>();
            setores = await _setorAppService.ObterListaSetores();

            await Task.Factory.StartNew(() =>
            {
                // ToList inside the StartNew task completes all conversions before the awaited
                // list is returned.
                setoresDomain = setores.Select(RetornaSetor).ToList();
            });

            return setoresDomain;
        }

        public async Task SalvarListaSetores(IEnumerable<Persistent<Setor>> setores)
        {
            // Null input throws from Any, and empty input skips both the write and the record
            // step.
            if (!setores.Any()) return;

            // The projection is passed without ToList, so the repository enumerates it, and the
            // record step below enumerates setores again.
            await _setorRepositoryWrite.AddAsync(setores.Select(s => s.Obj));

            // Each SetorDb row combines the wrapper's Identificador with the entity's Id as a
            // string, DataInclusao, Versao, Ativo and Descricao.
            InformacaoSalva.Init().CarregarSetor(setores.Select(persistent => new {persistent, setor = persistent.Obj}).Select(b => new SetorDb(b.setor.Id.ToString(), b.persistent.Identificador, b.setor.DataInclusao, b.setor.Versao, b.setor.Ativo, b.setor.Descricao)).ToList());
        }

        private Persistent<Setor> RetornaSetor(Models.Cadastros.Setores.SetorConversao setorConversao)
        {
            return new Persistent<Setor>(setorConversao.Id, RetornaObjetoSetor(setorConversao));
        }
    }
}
