/*
 * Collects a description, ISS and municipality through chained setters, and Criar hands them to
 * the entity's validating constructor. The inherited Ativo, Versao and Id are passed along with
 * them.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    using Core;

    public class TributacaoMunicipalFactory : FactoryEntityBase<TributacaoMunicipalFactory>
    {
        #region Propriedades Encapsuladas
        private string Descricao { get; set; }
        private ISS Iss { get; set; }
        private Municipio Municipio { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Setters do no checks; invalid values only fail later, inside Criar.
        /// </summary>
        public virtual TributacaoMunicipalFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual TributacaoMunicipalFactory SetarISS(ISS iss)
        {
            Iss = iss;
            return this;
        }

        public virtual TributacaoMunicipalFactory SetarMunicipio(Municipio municipio)
        {
            Municipio = municipio;
            return this;
        }

        public virtual TributacaoMunicipal Criar()
        {
            // A field left unset reaches the constructor as null, where its assertions reject it.
            return new TributacaoMunicipal(Descricao, Iss, Municipio, Ativo, Versao, Id);
        }

        #endregion
    }
}
