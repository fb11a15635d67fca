/*
 * Represents a report a user has marked as a favourite, identified by report name, report module
 * identification and the referencing user, with an ObjectId identity passed to EntityBase. The
 * full constructor checks all three strings before assigning them. The parameterless one leaves
 * them unset so frameworks can fill the protected setters.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    [CollectionName("RelatoriosFavoritos")]
    public class RelatorioFavorito : EntityBase
    {
        public RelatorioFavorito(string nomeRelatorio, string identificacaoModuloRelatorio, string usuarioReferencia, ObjectId id = default(ObjectId)) : base(id)
        {
            // Each string must have a length from 1 to int.MaxValue, so an empty string fails the
            // check; the message names the field and this type.
            AssertionConcern.AssertArgumentLength(nomeRelatorio, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "NomeRelatorio", GetType().Name));
            AssertionConcern.AssertArgumentLength(identificacaoModuloRelatorio, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "IdentificacaoModuloRelatorio", GetType().Name));
            AssertionConcern.AssertArgumentLength(usuarioReferencia, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "UsuarioReferencia", GetType().Name));

            NomeRelatorio = nomeRelatorio;
            IdentificacaoModuloRelatorio = identificacaoModuloRelatorio;
            UsuarioReferencia = usuarioReferencia;
        }

        #region Atributos
        public virtual string NomeRelatorio {get;protected set; }
        public virtual string IdentificacaoModuloRelatorio { get; protected set; }
        public virtual string UsuarioReferencia { get; protected set; }
        #endregion
        
        #region Construtores
        /// <summary>
        /// Skips the length checks, so all three properties stay unset until a framework assigns
        /// them.
        /// </summary>
        public RelatorioFavorito()
        {
            // Construtor usado pelos frameworks
        }
        #endregion
    }
}
