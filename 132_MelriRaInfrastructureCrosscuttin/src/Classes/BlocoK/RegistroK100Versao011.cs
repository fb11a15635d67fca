/*
 * Extends the default K100 by creating the K210, K260, K270 and K280 lists, so adds of those child
 * records are kept instead of being skipped by the null guards.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK100Versao011 : RegistroK100Default
    {
        public RegistroK100Versao011()
        {
            this.RegistroK210 = new List<IRegistroK210>();
            this.RegistroK260 = new List<IRegistroK260>();
            this.RegistroK270 = new List<IRegistroK270>();
            this.RegistroK280 = new List<IRegistroK280>();
        }
    }
}
