/*
 * Stores a group as its description plus a list of subgroup ObjectIds, and rebuilds a full Grupo
 * once the caller supplies the SubGrupo entities. The main constructor checks the description
 * length and requires at least one reference before setting any state, then passes the
 * description's words to AdicionarInformacaoPesquisa. Criar copies Descricao, Ativo, Versao and Id
 * into the new Grupo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using R = MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    [CollectionName("Grupos")]
    public class GrupoPersistencia : Entity
    {
        #region Construtores

        public GrupoPersistencia(string descricao, IEnumerable<ObjectId> subGruposReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            :base(ativo, versao, id)
        {

            // The sequence is turned into a list once, so the Any check and the stored property
            // read the same items.
            var refsList = subGruposReferencia.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(R.Messages.exception_Invalido, "Descricao", GetType().Name));

            AssertionConcern.AssertArgumentTrue(refsList.Any(),
                string.Format(R.Messages.exception_NaoPodeSerNulo, "SubGruposReferencia", GetType().Name));

            Descricao = descricao;
            SubGruposReferencia = refsList;

            // Split() with no arguments splits on whitespace, so "Material Eletrico" passes
            // ["Material", "Eletrico"].
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// Skips every check and leaves Descricao and SubGruposReferencia null.
        /// </summary>
        public GrupoPersistencia()
        {
        }

        #endregion

        #region Propriedades

        public virtual string Descricao { get; protected set; }
        public virtual IEnumerable<ObjectId> SubGruposReferencia { get; protected set; }

        #endregion

        #region Métodos

        public virtual Grupo Criar(IEnumerable<SubGrupo> subGrupos)
        {
            // SubGruposReferencia is not used here, so the caller must pass the matching SubGrupo
            // entities.
            return new Grupo(Descricao, subGrupos, Ativo, Versao, Id);
        }

        #endregion
    }
}
