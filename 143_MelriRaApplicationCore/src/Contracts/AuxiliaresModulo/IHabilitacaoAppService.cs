/*
 * Declares enablement validation for a company, checked against a user count and against a date
 * limit. It also gives access to the enablement file, either parsed as DadosArquivoHabilitacao or
 * as a string.
 */
using MelriRa.Infrastructure.Crosscutting.Habilitacao;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IHabilitacaoAppService
    {
        void Validar(string idEmpresa, int numeroDeUsuarios);
        void ValidarDataLimite(string idEmpresa);
        DadosArquivoHabilitacao ObterDadosArquivoHabilitacao();
        string ObterArquivoHabilitacao();
    }
}
