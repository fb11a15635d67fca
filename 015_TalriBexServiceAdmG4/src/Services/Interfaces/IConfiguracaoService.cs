/*
 * Asynchronous contract for configuration reads: a single Integridade record, and the list of
 * custom field definitions.
 */
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Configuracoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IConfiguracaoService
    {
        Task<Integridade> ObterConfiguracao();
        Task<IEnumerable<CampoPersonalizado>> ObterListaCamposPersonalizados();
    }
}
