namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar
{
    /// <summary>
    /// The platform's answer to a write-off (baixa) of a slip: id, status and message.
    /// </summary>
    public class BaixaResponse
    {
        public string id { get; set; }

        public string status { get; set; }

        public string mensagem { get; set; }
    }
}
