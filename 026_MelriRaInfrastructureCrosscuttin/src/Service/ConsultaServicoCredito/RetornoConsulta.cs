namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito
{
    /// <summary>
    /// What the credit check service answered about a person: the status of the query with its
    /// protocol.
    /// </summary>
    public class RetornoConsulta
    {
        public StatusConsulta status { get; set; } = new StatusConsulta();
    }
}
