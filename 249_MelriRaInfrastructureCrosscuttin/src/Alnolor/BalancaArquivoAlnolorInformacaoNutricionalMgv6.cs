/*
 * Collects nutrition records of the Mgv6 kind for the file Infnutri.txt and keeps them ordered by
 * Codigo as each is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class BalancaArquivoAlnolorInformacaoNutricionalMgv6 : BalancaArquivoDefault
    {
        public BalancaArquivoAlnolorInformacaoNutricionalMgv6()
        {
            AlnolorInformacoesNutricionais = new List<IAlnolorInformacaoNutricionalMgv6>();
        }

        public override string Nome
        {
            // The setter ignores its value. The name is fixed to Infnutri.txt under
            // CaminhoDoArquivo, which is the same name the Mgv7 variant uses.
            get { return Path.Combine(CaminhoDoArquivo, "Infnutri.txt"); }
            set {}
        }

        public IList<IAlnolorInformacaoNutricionalMgv6> AlnolorInformacoesNutricionais { get; private set; }

        public void AdicionarAlnolorInformacaoNutricional(IAlnolorInformacaoNutricionalMgv6 alnolorInformacaoNutricionalMgv6)
        {
            AlnolorInformacoesNutricionais.Add(alnolorInformacaoNutricionalMgv6);

            // Sorting on every add keeps the list ordered by Codigo at all times. Records with the
            // same Codigo stay in insertion order. The property then points to a new list, so
            // older references to it go stale.
            AlnolorInformacoesNutricionais = AlnolorInformacoesNutricionais.OrderBy(c => c.Codigo).ToList();
        }
    }
}
