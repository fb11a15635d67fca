namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    {
    }
}
