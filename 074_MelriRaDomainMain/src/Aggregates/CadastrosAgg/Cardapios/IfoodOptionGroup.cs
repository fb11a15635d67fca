/*
 * Abstract base for option groups stored in the IfoodOptionGroups collection, pairing a company
 * product Id with a string Id from iFood. IfoodOptionGroupFactory builds the concrete kinds
 * Observacao and Adicional.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    [CollectionNameAttribute("IfoodOptionGroups")]
    public abstract class IfoodOptionGroup : EntityBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IfoodOptionGroup(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = default)
        {
            // When id is omitted, the group gets ObjectId.Empty.
            Id = id;
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            IdIfood = idIfood;
        }

        #region Propriedades

        public virtual ObjectId ProdutoEmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string IdIfood { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        #endregion

        /// <summary>
        /// Assigns nothing, so both properties stay at their defaults: ObjectId.Empty and null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IfoodOptionGroup()
        {
        }
    }
}
