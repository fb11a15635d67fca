/*
 * Holds one record of a transmitted SNGPC file: the company reference, a hash code, the file name,
 * the transmission and validation dates, the reference period and the validation message. The full
 * constructor requires a non-empty hash and converts the company reference string to an ObjectId.
 * It passes the active flag, version and id to the base Entity. Setters are protected, so values
 * come from a constructor or a subclass. The attribute names the collection "ArquivosSngpc".
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    [CollectionName("ArquivosSngpc")]
	public class ArquivoSngpc : Entity, IEntityEmpresa
	{
        #region Construtores

        public ArquivoSngpc(string empresaReferencia, string codigoHash, string nomeArquivo, DateTime dataTransmissao, DateTime dataValidacao, DateTime inicioReferencia, DateTime fimReferencia, string mensagemValidacao, Boolean ativo, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) 
            : base(ativo, versao, id) 
        {
            // The bounds 1 to int.MaxValue mean any hash of one or more characters passes. The
            // message names the field and the entity type.
            AssertionConcern.AssertArgumentLength(codigoHash, 1, 2147483647, string.Format(Resources.Messages.exception_Invalido, "CodigoHash", GetType().Name));

            // The reference arrives as a string and is stored as an ObjectId.
            EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            CodigoHash = codigoHash;
            NomeArquivo = nomeArquivo;
            DataTransmissao = dataTransmissao;
            DataValidacao = dataValidacao;
            InicioReferencia = inicioReferencia;
            FimReferencia = fimReferencia;
            MensagemValidacao = mensagemValidacao;
        }

        #endregion

        #region Propriedades Virtuais

        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual String CodigoHash { get; protected set; }
        public virtual String NomeArquivo { get; protected set; }
        public virtual DateTime DataTransmissao { get; protected set; }
        public virtual DateTime DataValidacao { get; protected set; }
        public virtual DateTime InicioReferencia { get; protected set; }
        public virtual DateTime FimReferencia { get; protected set; }
        public virtual String MensagemValidacao { get; protected set; }
        #endregion 

        /// <summary>
        /// Sets no properties and skips the hash check, so every property keeps its type's default
        /// value.
        /// </summary>
        public ArquivoSngpc()
        {
        }
	}
}
