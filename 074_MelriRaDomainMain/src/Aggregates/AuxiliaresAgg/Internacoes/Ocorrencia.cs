using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{

    /// <summary>     
    /// Esta é a Entidade de Domínio que representa a tabela Ocorrencia do banco de dados.
    /// </summary> 
    public class Ocorrencia
    {
        // Propriedades.
        private DateTime _dataHora;
        /// <summary>
        /// Strings stay null when the parameterless constructor is used.
        /// </summary>
        private string _resumo;
        private string _descricao;
        private string _usuario;

        /// <summary>
        /// Construtor de Ocorrencia.
        /// </summary>
        /// <param name="dataHora">Informe o Identificador de DataHora, para fazer relacionamentos com a entidade Ocorrencia.</param>
        /// <param name="resumo">Informe o Identificador de Resumo, para fazer relacionamentos com a entidade Ocorrencia.</param>
        /// <param name="descricao">Informe o Identificador de Descricao, para fazer relacionamentos com a entidade Ocorrencia.</param>        
        /// <param name="usuario">Informe o Identificador de Usuario, para fazer relacionamentos com a entidade Ocorrencia.</param>
        public Ocorrencia(DateTime dataHora,
                                string resumo,
                                string descricao,
                                string usuario)
        {
            // No validation is done; null strings and DateTime.MinValue are accepted as given.
            DataHora = dataHora;
            Resumo = resumo;
            Descricao = descricao;
            Usuario = usuario;
        }

        /// <summary>
        /// Construtor vazio de Ocorrencia.
        /// </summary>
        public Ocorrencia()
        {
        }

        /// <summary>
        /// Obtém a DataHora de Ocorrência
        /// </summary>
        public virtual DateTime DataHora
        {
            // The protected setter leaves the constructor as the only way for outside code to set
            // the date and time.
            get { return _dataHora; }
            protected set { _dataHora = value; }
        }

        /// <summary>
        /// Obtém o Resumo da Ocorrência
        /// </summary>
        public virtual string Resumo
        {
            get { return _resumo; }
            protected set { _resumo = value; }
        }

        /// <summary>
        /// Obtém a Descricao de Ocorrência.
        /// </summary>
        public virtual string Descricao
        {
            get { return _descricao; }
            protected set { _descricao = value; }
        }

        /// <summary>
        /// Obtém o usuario da Ocorrência.
        /// </summary>
        public virtual string Usuario
        {
            get { return _usuario; }
            protected set { _usuario = value; }
        }
    }
}
