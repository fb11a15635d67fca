namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito
{
    /// <summary>
    /// The status of a credit check: the protocol the service gave the query.
    /// </summary>
    public class StatusConsulta
    {
        public string protocolo { get; set; } = string.Empty;
    }
}
