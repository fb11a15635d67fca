/*
 * Gathers Filizola item records for the file named CADTXT.txt inside CaminhoDoArquivo, and keeps
 * the collection sorted by CodigoInterno after every addition.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola
{
    public class BalancaArquivoFilizola : BalancaArquivoDefault
    {
        public BalancaArquivoFilizola() =>
            FilizolaItens = new List<IFilizola>();

        /// <summary>
        /// The setter discards whatever is assigned, so Nome always follows CaminhoDoArquivo.
        /// </summary>
        public override string Nome { get => Path.Combine(CaminhoDoArquivo, "CADTXT.txt"); set { } }
        public IList<IFilizola> FilizolaItens { get; private set; }

        #region add

        public void AdicionarFilizolaItem(IFilizola filizola)
        {
            FilizolaItens.Add(filizola);
            // OrderBy is stable, so items with equal CodigoInterno keep their insertion order.
            FilizolaItens = FilizolaItens.OrderBy(c => c.CodigoInterno).ToList();
        }

        #endregion


    }
}
