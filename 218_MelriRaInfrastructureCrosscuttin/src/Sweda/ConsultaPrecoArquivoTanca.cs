/*
 * Gathers Tanca records, typed by the ITanca interface, for one output file whose path joins
 * CaminhoDoArquivo with a fixed name; Nome ignores assignments.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda;
    using System.Collections.Generic;
    using System.Linq;

    public class ConsultaPrecoArquivoTanca : ConsultaPrecoArquivoDefault
    {
        public ConsultaPrecoArquivoTanca()
            : base()
        {
            this.TancaItens = new List<ITanca>();
        }

        public override string Nome { get { return System.IO.Path.Combine(this.CaminhoDoArquivo, "CONSULTA_PRECO_TANCA.txt"); } set { } }

        public IList<ITanca> TancaItens { get; private set; }

        public void AdicionarTancaItem(ITanca tanca)
        {
            this.TancaItens.Add(tanca);
        }

        public void OrdenarLista()
        {
            // Assigns a new list sorted by CodigoBarra, so a reference taken earlier to TancaItens
            // keeps the previous order.
            this.TancaItens = TancaItens.OrderBy(c => c.CodigoBarra).ToList();
        }
    }
}
