using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    /// <summary>
    /// Factory de criação da Entidade Obito.
    /// </summary>
    public class ObitoFactory : FactoryEntityBase<ObitoFactory>
    {
        /// <summary>
        /// Unset fields reach Criar with their defaults: ObjectId.Empty, DateTime.MinValue and null
        /// strings.
        /// </summary>
        private ObjectId _veterinarioReferencia;
        private DateTime _dataHora;
        private string _causa;
        private string _relatorio;
        private string _usuario;

        /// <summary>
        /// Define o valor da propriedade VeterinarioReferencia da Entidade.
        /// </summary>
        /// <param name="veterinarioReferencia">Informe o Identificador único da Entidade VeterinarioReferencia.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual ObitoFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            // A null or unparsable id leaves the field as ObjectId.Empty with no error, replacing
            // any earlier valid value.
            ObjectId.TryParse(veterinarioReferencia, out _veterinarioReferencia);

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade DataHora da Entidade.
        /// </summary>
        /// <param name="dataHora">Informe o Identificador único da Entidade DataHora.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual ObitoFactory SetarDataHora(DateTime dataHora)
        {
            // The value is stored as given, with no change to its DateTimeKind or time zone.
            _dataHora = dataHora;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Causa da Entidade.
        /// </summary>
        /// <param name="causa">Informe o Identificador único da Entidade Causa.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual ObitoFactory SetarCausa(string causa)
        {
            _causa = causa;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Relatorio da Entidade.
        /// </summary>
        /// <param name="relatorio">Informe o Identificador único da Entidade Relatorio.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual ObitoFactory SetarRelatorio(string relatorio)
        {
            _relatorio = relatorio;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Usuario da Entidade.
        /// </summary>
        /// <param name="usuario">Informe o Identificador único da Entidade Usuario.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual ObitoFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;

            return this;
        }

        /// <summary>
        /// Método para criar a entidade Obito
        /// </summary>
        /// <returns>Objeto do tipo Obito.</returns>
        public virtual Obito Criar()
        {
            // The argument order must match the Obito constructor: veterinarian, date and time,
            // cause, report, user. Causa and Relatorio are both strings, so swapping them would
            // still compile.
            return new Obito(_veterinarioReferencia,
                                        _dataHora,
                                        _causa,
                                        _relatorio,
                                        _usuario);
        }
    }
}
