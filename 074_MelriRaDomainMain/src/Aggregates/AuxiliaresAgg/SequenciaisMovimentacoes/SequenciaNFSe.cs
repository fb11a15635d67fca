using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    /// Classe de sequência de movimentação NFS-e
    /// </summary>
    [BsonIgnoreExtraElements(Inherited = true)]
    [BsonDiscriminator(RootClass = false)]
    public class SequenciaNFSe : SequenciaMovimentacao
    {
        #region Construtores

        /// <summary>
        /// <para>Construtor de SequenciaNFSe que recebe os parâmetros necessários ser instanciada</para>
        /// </summary>
        /// <param name="contador">Contador da sequência de movimentação</param>
        /// <param name="serie">Série da sequência de movimentação</param>
        /// <param name="empresaReferencia">Id da empresa</param>
        /// <param name="ativo">Atribui o contador a empresa</param>
        /// <param name="versao">Versão da empresa</param>
        /// <param name="id">Id da empresa</param>
        [BsonConstructor]
        public SequenciaNFSe(long contador, string serie, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default, ObjectId id = default) : base(contador, empresaReferencia, ativo, versao, id)
        {
            // The series is stored here because the base constructor takes no series. The value is
            // not checked, so it may be null or empty.
            Serie = serie;
        }

        /// <summary>
        ///     Construtor parameterless anotado com BsonConstructor necessária para o Bson desserializar as classes
        /// </summary>
        [BsonConstructor]
        public SequenciaNFSe()
        {
        }

        /// <summary>
        /// The series is kept in a backing field, and the setter below writes to it. An instance
        /// built by the parameterless constructor keeps null here until a value is assigned.
        /// </summary>
        private string _serie;

        /// <summary>
        ///     Recupera a série da sequência de movimentação
        /// </summary>
        public virtual string Serie
        {
            get { return _serie; }
            // The setter is protected, so after construction only this class and its subclasses
            // can change the series.
            protected set { _serie = value; }
        }

        /// <summary>
        ///     Descrição da série atual
        /// </summary>
        public override string Descricao => "Série: " + Serie + " Número atual: " + Contador;
        #endregion

        #region ISequenciaMovimentacao<SequenciaNFSe> Members

        /// <summary>
        ///     Recupera o tipo da sequência de movimentação NFS-e
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo
        {
            // This counter always reports NFSe. Its description reads from Serie, so a null series
            // shows as an empty string after "Série: ".
            get { return TipoSequenciaMovimentacao.NFSe; }
        }

        #endregion
    }
}
