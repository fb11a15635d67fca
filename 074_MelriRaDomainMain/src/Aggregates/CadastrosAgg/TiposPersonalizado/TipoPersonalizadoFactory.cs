/*
 * Fluent builder that collects a description, value-kind code and module code, then creates the
 * matching entity type. Each Setar method returns the factory so calls can be chained. Criar reads
 * the inherited Ativo, Versao and Id along with these fields.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado
{
    /// <summary>
    /// Factory para os tipos personalizados
    /// </summary>
    public class TipoPersonalizadoFactory : FactoryEntityBase<TipoPersonalizadoFactory>
    {
        #region Members

        private string _descricao;

        private int _codigoTipoValor;

        /// <summary>
        /// A value of 0 (the default when never set) makes Criar build a plain TipoPersonalizado.
        /// </summary>
        private int _codigoModulo;
        #endregion

        #region Methods

        public virtual TipoPersonalizadoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual TipoPersonalizadoFactory SetarCodigoTipoValor(int codigoTipoValor)
        {
            _codigoTipoValor = codigoTipoValor;
            return this;
        }

        public virtual TipoPersonalizadoFactory SetarCodigoModulo(int codigoModulo)
        {
            _codigoModulo = codigoModulo;
            return this;
        }

        public virtual TipoPersonalizado Criar()
        {
            // Any nonzero module code, including a negative one, selects the module subclass. Its
            // constructor then enforces a code of 1 or greater.
            if (_codigoModulo != 0)
                return new TipoPersonalizadoModulo(_descricao, _codigoTipoValor, _codigoModulo, this.Ativo, this.Versao, this.Id);

            return new TipoPersonalizado(_descricao, _codigoTipoValor, this.Ativo, this.Versao, this.Id);
        }
        #endregion
    }
}
