/*
 * Describes the Txinfo.txt output file under CaminhoDoArquivo and gathers
 * ISystelInformacaoNutricional entries in Codigo order as they are added.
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
    public class BalancaArquivoSystelInformacaoNutricional : BalancaArquivoDefault
    {
        public BalancaArquivoSystelInformacaoNutricional()
        {
            SystelInformacoesNutricionais = new List<ISystelInformacaoNutricional>();
        }

        public override string Nome
        {
            get => Path.Combine(CaminhoDoArquivo, "Txinfo.txt");
            // The setter does nothing, so the path always follows CaminhoDoArquivo. The
            // extra-information class resolves the same file name.
            set { }
        }

        /// <summary>
        /// Replaced by a new list on every add, so callers should read the property again after
        /// adding rather than keep an earlier reference.
        /// </summary>
        public IList<ISystelInformacaoNutricional> SystelInformacoesNutricionais { get; private set; }

        /// <summary>
        /// Adds the entry and re-sorts the whole list by Codigo. The sort is stable, so entries
        /// sharing a code keep the order they were added in.
        /// </summary>
        public void AdicionarSystelInformacaoNutricional(ISystelInformacaoNutricional systelInformacaoNutricional)
        {
            SystelInformacoesNutricionais.Add(systelInformacaoNutricional);
            SystelInformacoesNutricionais = SystelInformacoesNutricionais.OrderBy(c => c.Codigo).ToList();
        }
    }
}
