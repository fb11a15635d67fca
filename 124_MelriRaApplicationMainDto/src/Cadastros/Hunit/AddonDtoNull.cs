/*
 * Empty-object add-on: it redeclares its own backing fields, so values assigned go there and the
 * base class's private fields stay empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class AddonDtoNull : AddonDto
    {
        private string name = string.Empty;
        private string totalValue = string.Empty;

        public override string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public override string TotalValue
        {
            get => this.totalValue;
            set => this.totalValue = value;
        }
    }
}
