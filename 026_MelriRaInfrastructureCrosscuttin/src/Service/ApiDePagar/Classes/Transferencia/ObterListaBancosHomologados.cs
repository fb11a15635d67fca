using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Transferencia
{
    /// <summary>
    /// Reads the banks the platform is integrated with.
    /// </summary>
    public class ObterListaBancosHomologados : IApiDePagar
    {
        public static ObterListaBancosHomologados Criar()
        {
            return new ObterListaBancosHomologados();
        }

        [JsonIgnore]
        public string Endpoint => "v2/bancos/homologados";
    }
}
