/*
 * Wraps a sequence of add-on entries that starts as an empty list, so readers can enumerate it
 * without a null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(AddonsDtoNull))]
    public class AddonsDto : EntityDto
    {
        /// <summary>
        /// A list of the empty-object subclass fits here because IEnumerable is covariant.
        /// </summary>
        private IEnumerable<AddonDto> addon = new List<AddonDtoNull>();
        public virtual IEnumerable<AddonDto> Addon
        {
            get => this.addon;
            set => this.addon = value;
        }
    }
}
