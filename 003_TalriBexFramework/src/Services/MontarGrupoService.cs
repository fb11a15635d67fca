/*
 * Converts groups and their subgroups, read through the group app service, into domain objects and
 * writes them through two repositories. MontarListaSubGrupos fetches the groups and keeps them in
 * _grupos, and MontarListaGrupos later reads that field to build each group with references to its
 * subgroups' Ids, so the subgroup build must come first. Saving subgroups also records each new
 * subgroup Id against its source identifier in InformacaoSalva; saving groups records nothing
 * there.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.Framework.Models.Cadastros.Grupos.Persistents;
using TalriBex.Framework.Projections.ProdutosEServicos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarGrupoService : IMontarGrupoService
    {
        private readonly IGrupoAppService _grupoAppService;
        private readonly IRepositoryBaseWrite<SubGrupo> _subGrupoRepositoryWrite;
        private readonly IRepositoryBaseWrite<GrupoPersistencia> _grupoRepositoryWrite;

        /// <summary>
        /// Groups fetched by MontarListaSubGrupos. The field stays null until that method has run,
        /// and MontarListaGrupos reads it.
        /// </summary>
        private IEnumerable<GrupoConversao> _grupos;
        public MontarGrupoService(IGrupoAppService grupoAppService, 
            IRepositoryBaseWrite<SubGrupo> subGrupoRepositoryWrite, 
            IRepositoryBaseWrite<GrupoPersistencia> grupoRepositoryWrite)
        {
            _grupoAppService = grupoAppService;
            _grupoRepositoryWrite = grupoRepositoryWrite;
            _subGrupoRepositoryWrite = subGrupoRepositoryWrite;
        }
        
        private SubGrupo RetornaObjetoSubGrupo(SubGrupoConversao subGrupoConversao)
        {
            return GrupoProjection.RetornaObjetoSubGrupo(subGrupoConversao);
        }

        private GrupoPersistencia RetornaObjetoGrupo(GrupoConversao grupoConversao, IEnumerable<ObjectId> subGruposReferencia)
        {
            return GrupoProjection.RetornaObjetoGrupo(grupoConversao, subGruposReferencia);
        }
        public async Task<IEnumerable<PersistentSubGrupo<SubGrupo>>> MontarListaSubGrupos()
        {
            _grupos = await _grupoAppService.ObterListaDeGrupos();
            // Flattens every group's subgroups into one deferred sequence; a group with no
            // subgroups adds nothing.
            var subGrupos = _grupos.SelectMany(s => s.SubGruposConversao);
            var subGruposDomain = Enumerable.Empty<PersistentSubGrupo<SubGrupo>>();

            // The projection runs on a thread-pool task, and ToList materializes it there, so the
            // returned list holds one fixed set of SubGrupo objects. Without ToList, each
            // enumeration would build new objects, and the ones saved would not be the ones whose
            // Ids MontarListaGrupos references.
            await Task.Factory.StartNew(() => {
                subGruposDomain = subGrupos.Select(subGrupoConversao => new PersistentSubGrupo<SubGrupo>(subGrupoConversao.Id, 
                subGrupoConversao.IdGrupo, RetornaObjetoSubGrupo(subGrupoConversao))).ToList();
            });

            return subGruposDomain;
        }

        public async Task SalvarListaSubGrupos(IEnumerable<PersistentSubGrupo<SubGrupo>> subGrupos)
        {
            // An empty list skips both the repository write and the InformacaoSalva registration.
            // The sequence is enumerated three times here, so it should be a materialized list
            // such as the one MontarListaSubGrupos returns.
            if (!subGrupos.Any()) return;

            await _subGrupoRepositoryWrite.AddAsync(subGrupos.Select(s => s.Obj));
            // Runs only after the write has completed. It maps each subgroup's Obj.Id, as a
            // string, to that subgroup's source Identificador.
            InformacaoSalva.Init().CarregarSubGrupo(subGrupos.Select(persistent => new SubGrupoDb(persistent.Obj.Id.ToString(), persistent.Identificador)).ToList());
        }

        public async Task<IEnumerable<Persistent<GrupoPersistencia>>> MontarListaGrupos(IEnumerable<PersistentSubGrupo<SubGrupo>> subGrupos)
        {
            var gruposDomain = Enumerable.Empty<Persistent<GrupoPersistencia>>();

            await Task.Factory.StartNew(() => {
                // Pairs each cached group with the Obj.Id of every subgroup whose
                // IdentificadorGrupo equals the group's Id. A group matched by two subgroups gets
                // those two Ids, and a group with no match gets an empty reference list.
                gruposDomain = _grupos.Select(grupoConversao => new { grupo = grupoConversao, subGruposReferencia = subGrupos.Where(s => s.IdentificadorGrupo == grupoConversao.Id)
                .Select(s => s.Obj.Id)}).Select(b => new Persistent<GrupoPersistencia>(b.grupo.Id, RetornaObjetoGrupo(b.grupo, b.subGruposReferencia))).ToList();
            });

            return gruposDomain;
        }

        public async Task SalvarListaGrupos(IEnumerable<Persistent<GrupoPersistencia>> grupos)
        {
            if (!grupos.Any()) return;

            await _grupoRepositoryWrite.AddAsync(grupos.Select(g => g.Obj));
        }
    }
}
