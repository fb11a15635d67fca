/*
 * Collects a description plus the inherited active flag, version and Id, then builds a department
 * through its validating constructor.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos
{
    public class DepartamentoFactory : FactoryEntityBase<DepartamentoFactory>
    {
        public virtual DepartamentoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        /// <summary>
        /// Validation happens only here, so an unset or empty description fails at build time
        /// rather than in the setter.
        /// </summary>
        public virtual Departamento Criar()
            => new Departamento(_descricao, Ativo, Versao, Id);

        #region Atributos

        private string _descricao;

        #endregion
    }
}
