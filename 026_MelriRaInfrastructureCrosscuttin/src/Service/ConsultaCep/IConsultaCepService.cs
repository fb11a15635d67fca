/*
 * A postal-code lookup, handed out by ConsultaCepServiceFactory.Create from the current factory.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep
{
    public interface IConsultaCepService
    {
        CepInfo ObterCep(string cep);
    }
}
