namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito
{
    /// <summary>
    /// What the credit check service answered about a person.
    /// </summary>
    public class RetornoConsulta
    {
    }
}
