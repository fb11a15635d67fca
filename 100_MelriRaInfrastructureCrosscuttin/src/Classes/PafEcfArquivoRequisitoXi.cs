/*
 * Holds the N records of the requirement XI file, whose name is fixed. The constructor creates N1,
 * N2, N9 and an empty N3 list. Every added N3 re-sorts the list and adds one to N9's record count.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{ 
    public class PafEcfArquivoRequisitoXi : PafEcfDefault 
    {

        public PafEcfArquivoRequisitoXi()
        {
            RegistroN1 = new RegistroN1();
            RegistroN2 = new RegistroN2();
            RegistroN3 = new List<IRegistroN3>();
            RegistroN9 = new RegistroN9();
        }

        public override string Nome { get => "ArquivoPafEcfRequisitoXI.txt"; set { } } 
        public IRegistroN1 RegistroN1 { get; }
        public IRegistroN2 RegistroN2 { get; private set; }
        public IList<IRegistroN3> RegistroN3 { get; private set; } 
        public IRegistroN9 RegistroN9 { get; }

        public void AdicionarRegistroN3(IRegistroN3 registroN3)
        {
            this.RegistroN3.Add(registroN3);
            // The list is rebuilt as a new List ordered by executable name and then MD5 code. A
            // reference taken from RegistroN3 before this call does not see later additions.
            this.RegistroN3 = this.RegistroN3.OrderBy(n => n.NomeDoArquivoExecutavel)
                                .ThenBy(c => c.CodigoDeAutenticacaoMd5)
                                .ToList();
            this.RegistroN9.TotalDeRegistro++;
        }

    }
}
