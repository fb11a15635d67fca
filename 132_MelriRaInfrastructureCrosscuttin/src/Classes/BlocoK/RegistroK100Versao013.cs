/*
 * Builds on Versao012 by also creating the K290 and K300 lists; base constructors run first, so
 * every earlier list already exists when these are added.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK100Versao013 : RegistroK100Versao012
    {
        public RegistroK100Versao013()
        {
            this.RegistroK290 = new List<IRegistroK290>();
            this.RegistroK300 = new List<IRegistroK300>();
        }
    }
}
