/*
 * Base for CEP lookup services that supplies the shared format check subclasses run before
 * querying.
 */
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.ConsultaCep
{
    public abstract class ConsultaCepService : IConsultaCepService
    {
        public abstract CepInfo ObterCep(string cep);

        protected static bool ValidarCep(string cep)
        {
            // Accepts exactly eight ASCII digits, so "12345678" passes and "12345-678" fails.
            var resultado = Regex.Match(cep, "^[0-9]{8}$");
            return resultado.Success;
        }
    }
}
