/*
 * Collects extra-information records for one file, Txinfo.txt, and keeps them ordered by Codigo as
 * each is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class BalancaArquivoAlnolorInformacaoExtra : BalancaArquivoDefault
    {
        public BalancaArquivoAlnolorInformacaoExtra()
        {
            AlnolorInformacoesExtras = new List<IAlnolorInformacaoExtra>();
        }

        public override string Nome
        {
            // The setter discards any value, so the name is always Txinfo.txt inside
            // CaminhoDoArquivo.
            get { return Path.Combine(CaminhoDoArquivo, "Txinfo.txt"); }
            set {}
        }

        public IList<IAlnolorInformacaoExtra> AlnolorInformacoesExtras { get; private set; }

        public void AdicionarAlnolorInformacaoExtra(IAlnolorInformacaoExtra alnolorInformacaoExtra)
        {
            AlnolorInformacoesExtras.Add(alnolorInformacaoExtra);

            // Re-sorts after every add. OrderBy is stable, so records with equal Codigo keep the
            // order they were added in. ToList assigns a new list, so a reference to the list
            // taken earlier does not see later additions.
            AlnolorInformacoesExtras = AlnolorInformacoesExtras.OrderBy(c => c.Codigo).ToList();
        }
    }
}
