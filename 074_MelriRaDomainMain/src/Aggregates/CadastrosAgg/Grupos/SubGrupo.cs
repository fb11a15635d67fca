/*
 * Represents a subgroup saved in the SubGrupos collection, holding its description, its group's
 * description and an accounting code. The main constructor checks only the description's length.
 * It stores the group description and the accounting code as given, then passes the description's
 * words to AdicionarInformacaoPesquisa. ObterDepartamentoEcommerce maps the subgroup onto a
 * DepartamentoEcommerce builder chain for a given parent id.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using R = MelriRa.Domain.Main.Resources;
using static MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes.DepartamentoEcommerce;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    [CollectionName("SubGrupos")]
    public class SubGrupo : Entity
    {
        #region Construtores

        public SubGrupo(string descricao, string grupoDescricao, string codigoContabil, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            :base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(R.Messages.exception_Invalido, "Descricao", GetType().Name));

            Descricao = descricao;
            GrupoDescricao = grupoDescricao;
            CodigoContabil = codigoContabil;

            // Split() breaks the description on whitespace, so "Cabo Flexivel" passes ["Cabo",
            // "Flexivel"].
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// Skips the length check and leaves all three strings null.
        /// </summary>
        public SubGrupo()
        {
        }

        #endregion

        #region Propriedades

        public virtual string Descricao { get; protected set; }

        public virtual string GrupoDescricao { get; protected set; }

        public virtual string CodigoContabil { get; protected set; }

        #endregion

        #region Métodos

        public virtual DepartamentoEcommerce ObterDepartamentoEcommerce(string idPai)
        {
            // Criar() comes through the using static import of DepartamentoEcommerce.
            // ObjectId.ToString() gives the 24-character hex form, used as the system id.
            return Criar()
              .ComIdSistema(Id.ToString())
              .ComNome(Descricao)
              .ComIdPai(idPai);
        }

        #endregion
    }
}
