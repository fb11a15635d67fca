using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    /// <summary>
    /// Factory de criação da Entidade Ocorrencia.
    /// </summary>
    public class OcorrenciaFactory : FactoryEntityBase<OcorrenciaFactory>
    {
        /// <summary>
        /// Any field not set before Criar reaches the entity as DateTime.MinValue or null.
        /// </summary>
        private DateTime _dataHora;
        private string _resumo;
        private string _descricao;
        private string _usuario;

        /// <summary>
        /// Define o valor da propriedade DataHora da Entidade.
        /// </summary>
        /// <param name="dataHora">Informe o Identificador único da Entidade DataHora.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual OcorrenciaFactory SetarDataHora(DateTime dataHora)
        {
            // A factory instance can build several Ocorrencia objects; values stay set between
            // Criar calls until overwritten.
            _dataHora = dataHora;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Resumo da Entidade.
        /// </summary>
        /// <param name="resumo">Informe o Identificador único da Entidade Resumo.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual OcorrenciaFactory SetarResumo(string resumo)
        {
            _resumo = resumo;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Descricao da Entidade.
        /// </summary>
        /// <param name="descricao">Informe o Identificador único da Entidade Descricao.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual OcorrenciaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Usuario da Entidade.
        /// </summary>
        /// <param name="usuario">Informe o Identificador único da Entidade Usuario.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual OcorrenciaFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;

            return this;
        }

        /// <summary>
        /// Método para criar a entidade Ocorrencia
        /// </summary>
        /// <returns>Objeto do tipo Ocorrencia.</returns>
        public virtual Ocorrencia Criar()
        {
            // Resumo and Descricao are both strings, so the compiler would not catch them being
            // swapped; the order must match the Ocorrencia constructor.
            return new Ocorrencia(_dataHora,
                                        _resumo,
                                        _descricao,
                                        _usuario);
        }
    }
}
