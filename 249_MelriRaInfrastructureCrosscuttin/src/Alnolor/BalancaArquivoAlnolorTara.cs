/*
 * Collects tare records for the file Tara.txt and keeps them ordered by Codigo as each is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class BalancaArquivoAlnolorTara : BalancaArquivoDefault
    {
        public BalancaArquivoAlnolorTara()
        {
            AlnolorTaras = new List<IAlnolorTara>();
        }

        public override string Nome
        {
            // Assignments are ignored; the name is always Tara.txt in CaminhoDoArquivo.
            get { return Path.Combine(CaminhoDoArquivo, "Tara.txt"); }
            set {}
        }

        public IList<IAlnolorTara> AlnolorTaras { get; private set; }

        public void AdicionarAlnolorTara(IAlnolorTara alnolorTara)
        {
            AlnolorTaras.Add(alnolorTara);

            // Re-sorts by Codigo after every add, keeping equal codes in insertion order. The
            // property is replaced by a new list each time.
            AlnolorTaras = AlnolorTaras.OrderBy(c => c.Codigo).ToList();
        }
    }
}
