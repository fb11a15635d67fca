/*
 * Gathers Sweda price records for one output file whose path joins CaminhoDoArquivo with a fixed
 * name. Assignments to Nome are ignored, and items are added one at a time.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda;
    using System.Collections.Generic;
    using System.Linq;

    public class ConsultaPrecoArquivoSweda : ConsultaPrecoArquivoDefault
    {
        public ConsultaPrecoArquivoSweda()
            : base()
        {
            this.SwedaItens = new List<ISweda>();
        }

        public override string Nome { get { return System.IO.Path.Combine(this.CaminhoDoArquivo, "CONSULTA_PRECO_SWEDA.txt"); } set { } }

        public IList<ISweda> SwedaItens { get; private set; }

        public void AdicionarSwedaItem(ISweda sweda)
        {
            this.SwedaItens.Add(sweda);
        }

        public void OrdenarLista()
        {
            // Assigns a new list sorted by CodigoBarra with the default string comparer, so
            // earlier references to SwedaItens still see the old order.
            this.SwedaItens = SwedaItens.OrderBy(c => c.CodigoBarra).ToList();
        }
    }
}
