/*
 * Holds Elgin items for a file always named CADTXT.txt under CaminhoDoArquivo; every addition
 * re-sorts the items by CodigoInterno.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Elgin;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Elgin
{
    public class BalancaArquivoElgin : BalancaArquivoDefault
    {
        public BalancaArquivoElgin()
        {
            ElginItens = new List<IElgin>();
        }

        public override string Nome
        {
            get { return Path.Combine(CaminhoDoArquivo, "CADTXT.txt"); }
            // The setter discards every assignment.
            set { }
        }

        public IList<IElgin> ElginItens { get; private set; }

        public void AdicionarElginItem(IElgin elgin)
        {
            ElginItens.Add(elgin);
            // Each add swaps in a new sorted list, so a previously read ElginItens reference stops
            // seeing later additions.
            ElginItens = ElginItens.
                OrderBy(c => c.CodigoInterno).ToList();
        }
    }
}
