/*
 * Asynchronous contract that loads objects and takes the custom field definitions as input.
 */
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services.Interfaces
{
    public interface IObjetoService
    {
        Task<IEnumerable<Objeto>> ObterListaDeObjetos(IEnumerable<CampoPersonalizado> campoPersonalizados);
    }
}
