/*
 * Builds code entries that point to a product/service or to a kit by ObjectId and checks the code
 * when they are built. DeKit creates the kit form and leaves the product reference empty.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using resource = MelriRa.Infrastructure.Crosscutting.Resources.Messages;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    [CollectionName("Identificadores")]
    public class Identificador : EntityBase
    {
        /// <summary>
        /// Each call through this constructor passes a newly generated ObjectId to the base before
        /// the body runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Identificador(string codigo, ObjectId produtoServicoReferencia, ObjectId kitReferencia)
            : base(ObjectId.GenerateNewId())
        {
            // The length check runs before any property is assigned and requires at least one
            // character. Its message is built from the exception_Invalido resource with "Codigo"
            // and the runtime type name.
            AssertionConcern.AssertArgumentLength(codigo, 1, int.MaxValue, string.Format(resource.exception_Invalido, "Codigo", GetType().Name));
            Codigo = codigo;
            ProdutoServicoReferencia = produtoServicoReferencia;
            KitReferencia = kitReferencia;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Identificador DeKit(string codigo, ObjectId kitReferencia)
        {
            // Kit identifiers carry ObjectId.Empty as their product/service reference.
            return new Identificador(codigo, ObjectId.Empty, kitReferencia);
        }

        [UniqueProperty("Codigo")]
        public virtual string Codigo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [Index("ProdutoServicoReferencia")]
        public virtual ObjectId ProdutoServicoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [Index("KitReferencia")]
        public virtual ObjectId KitReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Skips the Codigo length check and leaves Codigo null and both references at their
        /// default values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Identificador()
        {
        }
    }
}
