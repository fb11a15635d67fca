/*
 * Describes a marketplace category record, tied to a company reference, stored in the collection
 * named by the attribute and indexed on that reference. Instances start empty from Criar and are
 * filled through the Com methods. Each Com method sets one field on the current object and then
 * returns a fresh copy made by Build. Because every copy carries the fields gathered so far, a
 * chain such as Criar().ComCategoryId(5).ComHasChildren(true) ends with an object holding both
 * values. The intermediate objects in the chain stay mutated as well.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    // Registro de categoria

    [CollectionNameAttribute("ListaCategoriasShopee")]

    public class Category : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Leaves every field at its default; Criar uses it as the empty starting point of a fluent
        /// chain.
        /// </summary>
        public Category()
        {
        }

        /// <summary>
        /// When id is omitted, as Build does, the entity gets the default ObjectId value rather
        /// than any id taken from another instance.
        /// </summary>
        public Category(
            ObjectId empresaReferencia,
            int categoryId,
            int parentCategoryId,
            string originalName,
            string displayName,
            bool hasChildren,
            ObjectId id = new ObjectId())
        {
            this.Id = id;
            this.EmpresaReferencia = empresaReferencia;
            this.category_id = categoryId;
            this.parent_category_id = parentCategoryId;
            this.original_category_name = originalName;
            this.display_category_name = displayName;
            this.has_children = hasChildren;
        }

        public virtual int category_id { get; set; } // category_id
        public virtual int parent_category_id { get; set; } // parent_category_id
        public virtual string original_category_name { get; set; } // original_category_name
        public virtual string display_category_name { get; set; } // display_category_name
        public virtual bool has_children { get; set; } // has_children

        // Empresa

        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Copies the five data fields and the company reference into a new instance through the
        /// full constructor, but not Id, so the copy carries the constructor's default id instead
        /// of this object's Id.
        /// </summary>
        protected virtual Category Build()
        {
            return new Category(
                EmpresaReferencia,
                category_id,
                parent_category_id,
                original_category_name,
                display_category_name,
                has_children);
        }

        public static Category Criar()
        {
            var neWobj = new Category();
            return neWobj;
        }

        /// <summary>
        /// The string goes through HelperObjectId.TryParseReferencia before being stored, so what
        /// ends up here for unparsable input depends on that helper.
        /// </summary>
        public virtual Category ComEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return (Category)this.Build();
        }

        /// <summary>
        /// Mutates this object first and then returns a separate copy, so later changes made to the
        /// returned object do not reach this one.
        /// </summary>
        public virtual Category ComCategoryId(int category_id)
        {
            this.category_id = category_id;
            return (Category)this.Build();
        }

        public virtual Category ComParentCategoryId(int parent_category_id)
        {
            this.parent_category_id = parent_category_id;
            return (Category)this.Build();
        }

        public virtual Category ComOriginalCategoryName(string original_category_name)
        {
            this.original_category_name = original_category_name;
            return (Category)this.Build();
        }

        public virtual Category ComDisplayCategoryName(string display_category_name)
        {
            this.display_category_name = display_category_name;
            return (Category)this.Build();
        }

        public virtual Category ComHasChildren(bool has_children)
        {
            this.has_children = has_children;
            return (Category)this.Build();
        }
    }
}
