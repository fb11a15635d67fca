namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// A slip change confirmed as stored: the slip id and the status received.
    /// </summary>
    public class Transacoes
    {
        public string id { get; set; }

        public string status { get; set; }
    }
}
