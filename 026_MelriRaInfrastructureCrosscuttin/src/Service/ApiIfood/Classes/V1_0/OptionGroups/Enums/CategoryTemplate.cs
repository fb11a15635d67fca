namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups.Enums
{
    /// <summary>
    /// How a category lays out its items: the default list, or the pizza form.
    /// </summary>
    public enum CategoryTemplate
    {
        DEFAULT,
        PIZZA
    }
}
