/*
 * Describes the Itensmgv.txt output file under CaminhoDoArquivo and collects its ISystel items,
 * keeping them ordered by CodigoInterno as each is added.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Systel
{
    public class BalancaArquivoSystel : BalancaArquivoDefault
    {
        public BalancaArquivoSystel()
        {
            SystelItens = new List<ISystel>();
        }

        public override string Nome
        {
            get => Path.Combine(CaminhoDoArquivo, "Itensmgv.txt");
            // The empty setter discards any value, so the name always follows CaminhoDoArquivo.
            set { }
        }

        public IList<ISystel> SystelItens { get; private set; }

        /// <summary>
        /// Each add replaces the list with a sorted copy. OrderBy is stable, so equal codes keep
        /// insertion order, and a reference read before the call does not see this item.
        /// </summary>
        public void AdicionarSystelItem(ISystel systel)
        {
            SystelItens.Add(systel);
            SystelItens = SystelItens.OrderBy(c => c.CodigoInterno).ToList();
        }
    }
}
