using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{

    /// <summary>     
    /// Esta é a Entidade de Domínio que representa a tabela Obito do banco de dados.
    /// </summary> 
    public class Obito
    {
        // Propriedades.
        private ObjectId _veterinarioReferencia;
        /// <summary>
        /// Fields stay at type defaults when the parameterless constructor is used, since it
        /// assigns nothing.
        /// </summary>
        private DateTime _dataHora;
        private string _causa;
        private string _relatorio;
        private string _usuario;

        /// <summary>
        /// Construtor de Obito.
        /// </summary>
        /// <param name="veterinarioReferencia">Informe o Identificador de VeterinarioReferencia, para fazer relacionamentos com a entidade Obito.</param>
        /// <param name="dataHora">Informe o Identificador de DataHora, para fazer relacionamentos com a entidade Obito.</param>
        /// <param name="causa">Informe o Identificador de Causa, para fazer relacionamentos com a entidade Obito.</param>
        /// <param name="relatorio">Informe o Identificador de Relatorio, para fazer relacionamentos com a entidade Obito.</param>
        /// <param name="usuario">Informe o Identificador de Usuario, para fazer relacionamentos com a entidade Obito.</param>
        public Obito(ObjectId veterinarioReferencia,
                                DateTime dataHora,
                                string causa,
                                string relatorio,
                                string usuario)
        {
            // Values are assigned through the protected setters, so a subclass overriding these
            // virtual properties also sees the constructor's assignments.
            VeterinarioReferencia = veterinarioReferencia;
            DataHora = dataHora;
            Causa = causa;
            Relatorio = relatorio;
            Usuario = usuario;
        }

        /// <summary>
        /// Construtor vazio de Obito.
        /// </summary>
        public Obito()
        {
        }

        /// <summary>
        /// Obtém a referência do Veterinário Reponsável pelo Óbito.
        /// </summary>
        public virtual ObjectId VeterinarioReferencia
        {
            // The setter is protected, so outside code can change these values only through the
            // constructor or a subclass.
            get { return _veterinarioReferencia; }
            protected set { _veterinarioReferencia = value; }
        }

        /// <summary>
        /// Obtém a DataHora deste Óbito.
        /// </summary>
        public virtual DateTime DataHora
        {
            get { return _dataHora; }
            protected set { _dataHora = value; }
        }

        /// <summary>
        /// Obtém a Causa do Óbito.
        /// </summary>
        public virtual string Causa
        {
            get { return _causa; }
            protected set { _causa = value; }
        }

        /// <summary>
        /// Obtém o Relatório do Óbito.
        /// </summary>
        public virtual string Relatorio
        {
            get { return _relatorio; }
            protected set { _relatorio = value; }
        }

        /// <summary>
        /// Obtém o usuario do Óbito.
        /// </summary>
        public virtual string Usuario
        {
            get { return _usuario; }
            protected set { _usuario = value; }
        }
    }
}
