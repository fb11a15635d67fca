namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// The menu (catalog) part of the client, by API version.
    /// </summary>
    public class ApiIfoodMenu
    {
        public ApiIfoodMenu(ApiIfood api)
        {
            V1_0 = new ApiIfoodMenuV1_0(api);
        }

        public ApiIfoodMenuV1_0 V1_0 { get; }
    }
}
