/*
 * Item record whose instances start with an empty Registro0210 list.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0200Versao010 : Registro0200Default
    {
        /// <summary>
        ///     Construtor sem parametro
        /// </summary>
        public Registro0200Versao010()
        {
            // The base constructor leaves this list unset, and AdicionarRegistro0210 tests it with
            // IsNull before calling AddRange.
            Registro0210 = new List<IRegistro0210>();
        }
    }
}
