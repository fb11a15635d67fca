#pragma warning disable 1591,1570

#region Usings

using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    /// <summary>Essa classe representa a entidade de domínio ObjetoScanntech.</summary>
    /// <remarks>
    /// Esta classe é a classe base da entidade de domínio ObjetoScanntech. Além disso, o atributo de configuração
    /// de persistência é declarado (caso exista algum mapeamento).
    /// </remarks>
    [CollectionName("DadosZenrizoScanntech")]
    public abstract class ObjetoScanntechBase : EntityVersao, IEntityEmpresa
    {
        #region Constructors

        /// <summary>
        /// Default arguments give an empty version and an empty ObjectId; the base constructor
        /// receives them unchanged. MensagemErro is not set here and stays null until
        /// SetarMensagemErro is called.
        /// </summary>
        protected ObjetoScanntechBase(bool sincronizado, ObjectId empresaReferencia, DateTime data, int numeroPdv, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            this.Sincronizado = sincronizado;
            this.EmpresaReferencia = empresaReferencia;
            this.Data = data;
            this.NumeroPdv = numeroPdv;
        }

        /// <summary>
        /// Parameterless constructor leaves every property at its default (not synchronized, empty
        /// company, zero POS number), as a serializer needs when rebuilding the record.
        /// </summary>
        public ObjetoScanntechBase()
        {
        }

        #endregion


        #region Public Properties
        
        /// <summary>Bool Sincronizado</summary>
        /// <remarks>Classe <see cref="IndexAttribute"/></remarks>
        [Index("Sincronizado")]
        public virtual bool Sincronizado { get; protected set; }
        
        /// <summary>ObjectId EmpresaReferencia</summary>
        /// <remarks>Classe <see cref="IndexAttribute"/></remarks>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>DateTime Data</summary>
        public virtual DateTime Data { get; protected set; }

        /// <summary>int NumeroPdv</summary>
        public virtual int NumeroPdv { get; protected set; }

        /// <summary>string MensagemErro</summary>
        public virtual string MensagemErro { get; protected set; }
        #endregion

        
        #region Public Methods

        /// <summary>
        /// Returns the same instance so a caller can chain SetarMensagemErro to mark a failed send
        /// in one expression.
        /// </summary>
        public virtual ObjetoScanntechBase SetarNaoSincronizado()
        {
            this.Sincronizado = false;
            return this;
        }

        /// <summary>
        /// Returns nothing, unlike the other setters, so it cannot start a chain. MensagemErro is
        /// left as it was.
        /// </summary>
        public virtual void SetarSincronizado()
        {
            this.Sincronizado = true;
        }

        public virtual ObjetoScanntechBase SetarMensagemErro(string mensagemErro)
        {
            this.MensagemErro = mensagemErro;
            return this;
        }
        #endregion
    }
}
#pragma warning restore 1591
