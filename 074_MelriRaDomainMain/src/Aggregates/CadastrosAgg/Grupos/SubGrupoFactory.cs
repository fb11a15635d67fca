/*
 * Collects subgroup fields through chained setters, each returning the same factory. Criar hands
 * them, with the inherited Ativo, Versao and Id, to the SubGrupo constructor, so validation runs
 * only there.
 */
using MelriRa.Infrastructure.Data.Core.Extensions;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    public class SubGrupoFactory : FactoryEntityBase<SubGrupoFactory>
    {
        #region Campos

        private string _descricao;
        private string _grupoDescricao;
        /// <summary>
        /// Holds the value given to SetarCodigoContabil.
        /// </summary>
        private string _contaContabil;

        #endregion

        #region Métodos

        public virtual SubGrupoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual SubGrupoFactory SetarGrupoDescricao(string descricao)
        {
            _grupoDescricao = descricao;

            return this;
        }

        public virtual SubGrupoFactory SetarCodigoContabil(string codigoContabil)
        {
            _contaContabil = codigoContabil;

            return this;
        }

        public virtual SubGrupo Criar()
        {
            // Unset fields stay null; the constructor checks only the description, so the group
            // description and accounting code may stay null.
            return new SubGrupo(_descricao, _grupoDescricao, _contaContabil, Ativo, Versao, Id);
        }
        #endregion
    }
}
