/*
 * Asynchronous contract for people: a plain list, or a PessoaLista result when custom field
 * definitions are supplied.
 */
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IPessoaService
    {
        Task<IEnumerable<Pessoa>> ObterListaDePessoas();
        Task<PessoaLista> ObterListaDePessoas(IEnumerable<CampoPersonalizado> campoPersonalizados);
    }
}
