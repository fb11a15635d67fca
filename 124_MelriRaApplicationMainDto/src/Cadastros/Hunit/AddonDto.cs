/*
 * Add-on entry holding a name and a total value as text, with its empty-object subclass registered
 * for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(AddonDtoNull))]
    public class AddonDto : EntityDto
    {
        /// <summary>
        /// Both fields start as empty strings, so an unset add-on reads as empty rather than null.
        /// </summary>
        private string name = string.Empty;
        private string totalValue = string.Empty;

        public virtual string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public virtual string TotalValue
        {
            get => this.totalValue;
            set => this.totalValue = value;
        }
    }
}
