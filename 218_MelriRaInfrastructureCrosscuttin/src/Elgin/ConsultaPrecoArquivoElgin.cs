/*
 * Gathers Elgin price records for one output file whose path joins CaminhoDoArquivo with a fixed
 * name; the Nome setter ignores any assignment.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Elgin
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Elgin;
    using System.Collections.Generic;
    using System.Linq;

    public class ConsultaPrecoArquivoElgin : ConsultaPrecoArquivoDefault
    {
        public ConsultaPrecoArquivoElgin()
            : base()
        {
            this.ElginItens = new List<IElgin>();
        }

        public override string Nome { get { return System.IO.Path.Combine(this.CaminhoDoArquivo, "CONSULTA_PRECO_ELGIN.txt"); } set { } }

        public IList<IElgin> ElginItens { get; private set; }

        public void AdicionarElginItem(IElgin elgin)
        {
            this.ElginItens.Add(elgin);
        }

        public void OrdenarLista()
        {
            // Swaps in a new list sorted by CodigoBarra, so a reference taken to the previous list
            // keeps the old order.
            this.ElginItens = ElginItens.OrderBy(c => c.CodigoBarra).ToList();
        }
    }
}
