/*
 * Gathers Filizola department records for the file named SETORES.txt inside CaminhoDoArquivo, and
 * keeps them sorted by Codigo after every addition.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola
{
    public class BalancaArquivoFilizolaDepartamento : BalancaArquivoDefault
    {
        public BalancaArquivoFilizolaDepartamento() =>
            FilizolaFilizolaDepartamentos = new List<IFilizolaDepartamento>();

        /// <summary>
        /// The empty setter ignores assignments, so the name is always rebuilt from
        /// CaminhoDoArquivo.
        /// </summary>
        public override string Nome { get => Path.Combine(CaminhoDoArquivo, "SETORES.txt"); set { } }
        public IList<IFilizolaDepartamento> FilizolaFilizolaDepartamentos { get; private set; }

        #region add

        public void AdicionarFilizolaDepartamento(IFilizolaDepartamento filizolaDepartamento)
        {
            FilizolaFilizolaDepartamentos.Add(filizolaDepartamento);
            // Each add re-sorts into a new list. OrderBy is stable, so departments with equal
            // Codigo stay in insertion order.
            FilizolaFilizolaDepartamentos = FilizolaFilizolaDepartamentos.OrderBy(f => f.Codigo).ToList();
        }

        #endregion
    }
}
