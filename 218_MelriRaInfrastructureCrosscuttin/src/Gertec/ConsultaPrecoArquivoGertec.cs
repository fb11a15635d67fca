/*
 * Gathers Gertec price records for one output file whose path joins CaminhoDoArquivo with a fixed
 * name; the Nome setter does nothing.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Gertec
{
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces.Gertec;

    public class ConsultaPrecoArquivoGertec : ConsultaPrecoArquivoDefault
    {
        public ConsultaPrecoArquivoGertec()
            : base()
        {
            this.GertecItens = new List<IGertec>();
        }

        public override string Nome { get { return System.IO.Path.Combine(this.CaminhoDoArquivo, "PRICETAB.txt"); } set { } }

        public IList<IGertec> GertecItens { get; private set; }

        public void AdicionarGertecItem(IGertec gertec)
        {
            this.GertecItens.Add(gertec);
        }

        public void OrdenarLista()
        {
            // Replaces the list with a sorted copy ordered by CodigoBarra, so a previously
            // obtained list reference keeps the old order.
            this.GertecItens = GertecItens.OrderBy(c => c.CodigoBarra).ToList();
        }
    }
}
