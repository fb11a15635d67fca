/*
 * Writes Grupo aggregates to MongoDB, keeping their SubGrupo children in a separate SubGrupo
 * collection next to the base repository's Grupo collection. Add wraps AddWithDeleteAction, which
 * inserts the subgroups first and then the group, and returns an action that deletes both. Update
 * inserts or replaces each subgroup by Id, bumping its version, before the base class updates the
 * group.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Driver;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class GrupoRepositoryWrite : RepositoryWrite<Grupo>, IGrupoRepositoryWrite
    {
        override public void Add(Grupo entity)
        {
            // The no-op default means undo can be called even if it was never reassigned.
            var undo = new Action(() => { });
            try
            {
                undo = AddWithDeleteAction(entity);
            }
            catch (Exception)
            {
                undo();
                throw new Exception("Não foi possível adicionar o Grupo");
            }
        }

        override public Action AddWithDeleteAction(Grupo entity)
        {
            var undo = new Action(() => { });
            // A null group writes nothing and returns the no-op undo.
            if (HelperObject.IsNull(entity))
                return undo;

            try
            {
                // Subgroups are inserted before the group, so a failure here leaves the group
                // unwritten.
                GetCollection<SubGrupo>().InsertMany(entity.SubGrupos);
                base.Add(entity);
            }
            finally
            {
                // The returned action deletes subgroups by the Ids in SubGruposReferencia, not by
                // the inserted SubGrupos objects, then deletes the group.
                undo = new Action(() =>
                {
                    GetCollection<SubGrupo>().DeleteMany(Builders<SubGrupo>.Filter.In(x => x.Id, entity.SubGruposReferencia));
                    base.Delete(entity);
                });
            }
            return undo;
        }

        override public void Update(Grupo entity)
        {
            foreach (var subGrupo in entity.SubGrupos)
            {
                // Each subgroup is looked up by Id: a missing one is inserted and an existing one
                // is replaced.
                var subGrupoViaMongo = GetCollection<SubGrupo>().Find(x => x.Id.Equals(subGrupo.Id)).FirstOrDefault();

                // The version is bumped before either write, so inserted and replaced subgroups
                // both carry it.
                subGrupo.AtualizarVersao();

                if (HelperObject.IsNull(subGrupoViaMongo))
                    GetCollection<SubGrupo>().InsertOne(subGrupo);
                else
                    GetCollection<SubGrupo>().ReplaceOne(Builders<SubGrupo>.Filter.Eq(x => x.Id, subGrupo.Id), subGrupo);

            }
            // The group document is written only after every subgroup has been stored.
            base.Update(entity);
        }
 
    }
}
