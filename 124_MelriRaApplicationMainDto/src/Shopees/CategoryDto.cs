/*
 * Category record with snake_case members built on EntityBaseDto: names start as empty strings,
 * ids and has_children at their defaults, and every member is virtual so CategoryDtoNull can pin
 * them to fixed values.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Shopees
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept a CategoryDtoNull wherever a CategoryDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(CategoryDtoNull))]
    public class CategoryDto: EntityBaseDto
    {
        private string _original_category_name = string.Empty;
        private string _display_category_name = string.Empty;
        public virtual int category_id { get; set; }
        public virtual int parent_category_id { get; set; }

        public virtual string original_category_name
        {
            get { return _original_category_name; }
            set { _original_category_name = value; }
        }

        public virtual string display_category_name
        {
            get { return _display_category_name; }
            set { _display_category_name = value; }
        }

        public virtual bool has_children { get; set; }
    }
}
