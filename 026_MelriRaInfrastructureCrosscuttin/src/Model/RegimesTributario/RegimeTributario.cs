namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Tax regime of a company; each regime is a class of its own, told apart by its type.
    /// </summary>
    public abstract class RegimeTributario
    {
    }
}
