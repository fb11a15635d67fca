/*
 * Contract for the 0206 record, holding only COD_COMB.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0206 : IRegistro
    {
        string COD_COMB { get; set; }
    }
}
