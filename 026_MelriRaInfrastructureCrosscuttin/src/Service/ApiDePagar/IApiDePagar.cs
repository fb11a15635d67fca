namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar
{
    /// <summary>
    /// A request to the payments platform: the path it goes to; its body is the request itself.
    /// </summary>
    public interface IApiDePagar
    {
        string Endpoint { get; }
    }
}
