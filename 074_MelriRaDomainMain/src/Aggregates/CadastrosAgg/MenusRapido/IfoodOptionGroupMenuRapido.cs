/*
 * Abstract persisted base for quick-menu iFood option groups, stored in the named collection,
 * pairing a ProdutoEmpresaReferencia with an IdIfood.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    [CollectionName("IfoodOptionGroupsMenuRapido")]
    public abstract class IfoodOptionGroupMenuRapido : Core.EntityBase
    {
        public IfoodOptionGroupMenuRapido() { }

        /// <summary>
        /// Subclasses pass the id to EntityBase; leaving it out passes a default ObjectId.
        /// </summary>
        protected IfoodOptionGroupMenuRapido(ObjectId produtoEmpresaReferencia, string idIfood, ObjectId id = new ObjectId())
            : base(id)
        {
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            IdIfood = idIfood;
        }

        #region DESIGN/NEGÓCIO
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual string IdIfood { get; protected set; }
        #endregion
    }
}
