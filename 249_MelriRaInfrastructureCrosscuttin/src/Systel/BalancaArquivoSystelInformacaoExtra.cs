/*
 * Describes the Txinfo.txt output file under CaminhoDoArquivo and collects ISystelInformacaoExtra
 * entries, kept sorted by Codigo after every add.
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
    public class BalancaArquivoSystelInformacaoExtra : BalancaArquivoDefault
    {
        public BalancaArquivoSystelInformacaoExtra()
        {
            SystelInformacoesExtras = new List<ISystelInformacaoExtra>();
        }

        public override string Nome
        {
            get => Path.Combine(CaminhoDoArquivo, "Txinfo.txt");
            // Assignments are ignored. BalancaArquivoSystelInformacaoNutricional builds the same
            // Txinfo.txt path from its own CaminhoDoArquivo.
            set { }
        }

        public IList<ISystelInformacaoExtra> SystelInformacoesExtras { get; private set; }

        /// <summary>
        /// Appends, then swaps in a new stably sorted list. Duplicate codes stay in insertion
        /// order, each add costs a full sort, and older references to the property miss the new
        /// entry.
        /// </summary>
        public void AdicionarSystelInformacaoExtra(ISystelInformacaoExtra systelInformacaoExtra)
        {
            SystelInformacoesExtras.Add(systelInformacaoExtra);
            SystelInformacoesExtras = SystelInformacoesExtras.OrderBy(c => c.Codigo).ToList();
        }
    }
}
