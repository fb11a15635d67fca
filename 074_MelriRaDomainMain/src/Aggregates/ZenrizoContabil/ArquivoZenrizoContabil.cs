/*
 * Defines a company-owned accounting file entity that holds a company reference, a date, a file
 * name, a user name and a file type. Version and id go to the versioned base class. The setters
 * are protected, so outside code fixes the values only through the constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    /// <summary>
    /// Records of this class are stored in the ArquivosZenrizoContabil collection.
    /// </summary>
    [CollectionName("ArquivosZenrizoContabil")]
    public class ArquivoZenrizoContabil : Core.EntityVersao, IEntityEmpresa
    {
        #region Properties

        /// <summary>
        /// The Index attribute marks this company reference for indexing in the stored collection.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual DateTime Data { get; protected set; }

        public virtual string NomeArquivo { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual TipoArquivoPainelContabil Tipo { get; protected set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The version and id arguments are passed on to the EntityVersao base; if the caller omits
        /// them they arrive as default(TimeSpan) and default(ObjectId).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoZenrizoContabil(ObjectId empresaReferencia, DateTime data,
            string nomeArquivo, TipoArquivoPainelContabil tipo, string nomeUsuario, TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(versao, id)
        {
            // Each argument is assigned to its property unchanged, with no validation, so null
            // names or default references are stored as given.
            EmpresaReferencia = empresaReferencia;
            Data = data;
            NomeArquivo = nomeArquivo;
            Tipo = tipo;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Creates an instance with every property declared here left at its type default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoZenrizoContabil()
        {
        }

        #endregion 
    }
}
