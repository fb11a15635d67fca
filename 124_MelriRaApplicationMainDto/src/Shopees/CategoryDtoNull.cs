/*
 * Null-object category whose getters always return 0, empty strings or false. Because only the
 * getters are overridden, an assignment still reaches CategoryDto's setter and is stored, but
 * reading the property back yields the fixed default.
 */
using NClone;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class CategoryDtoNull : CategoryDto
    {
        public override int category_id
        {
            get { return default(int); }
        }

        public override int parent_category_id
        {
            get { return default(int); }
        }

        public override string original_category_name
        {
            get { return string.Empty; }
        }

        public override string display_category_name
        {
            get { return string.Empty; }
        }

        public override bool has_children
        {
            get { return default(bool); }
        }
    }
}
