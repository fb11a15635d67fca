/*
 * Collects nutrition records of the Mgv7 kind for the file Infnutri.txt and keeps them ordered by
 * Codigo as each is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    public class BalancaArquivoAlnolorInformacaoNutricionalMgv7 : BalancaArquivoDefault
    {
        public BalancaArquivoAlnolorInformacaoNutricionalMgv7()
        {
            AlnolorInformacoesNutricionais = new List<IAlnolorInformacaoNutricionalMgv7>();
        }

        public override string Nome
        {
            // The setter ignores its value. The name is fixed to Infnutri.txt under
            // CaminhoDoArquivo, the same name the Mgv6 variant uses.
            get { return Path.Combine(CaminhoDoArquivo, "Infnutri.txt"); }
            set {}
        }

        public IList<IAlnolorInformacaoNutricionalMgv7> AlnolorInformacoesNutricionais { get; private set; }

        public void AdicionarAlnolorInformacaoNutricional(IAlnolorInformacaoNutricionalMgv7 alnolorInformacaoNutricionalMgv7)
        {
            AlnolorInformacoesNutricionais.Add(alnolorInformacaoNutricionalMgv7);

            // Each add re-sorts the whole list by Codigo, and equal codes keep their insertion
            // order. The result is a fresh list, so a reference obtained before this call will not
            // contain the new record.
            AlnolorInformacoesNutricionais = AlnolorInformacoesNutricionais.OrderBy(c => c.Codigo).ToList();
        }
    }
}
