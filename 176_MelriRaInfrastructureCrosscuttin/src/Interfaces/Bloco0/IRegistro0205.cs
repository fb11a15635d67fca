/*
 * Contract for 0205 records kept in an item's Registro0205 list; both dates are non-nullable
 * DateTime values.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0205 : IRegistro
    {
        string DESCR_ANT_ITEM { get; set; }

        DateTime DT_INI { get; set; }

        DateTime DT_FIM { get; set; }

        string COD_ANT_ITEM { get; set; }
    }
}
