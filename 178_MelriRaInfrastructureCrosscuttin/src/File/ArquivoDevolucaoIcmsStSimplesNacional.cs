/*
 * Writes a CSV with a fixed name that holds the records added through
 * AdicionarDevolucaoIcmsStSimplesNacional. Salvar's reflective walk enumerates that public list
 * and archives each element that is an IRegistro. This class changes how lines are flushed to the
 * file.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File {
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <inheritdoc />
    public class ArquivoDevolucaoIcmsStSimplesNacional : ArquivoDefault {
        private readonly IList<DevolucaoIcmsStSimplesNacional> _devolucaoIcmsStSimplesNacional = new List<DevolucaoIcmsStSimplesNacional>();

        /// <inheritdoc />
        public override string Nome => "DevolucaoIcmsStSimplesNacional.csv";

        /// <inheritdoc />
        public IList<DevolucaoIcmsStSimplesNacional> DevolucaoIcmsStSimplesNacional => _devolucaoIcmsStSimplesNacional;

        /// <inheritdoc />
        public override int Buffer => 500000;

        /// <inheritdoc />
        public void AdicionarDevolucaoIcmsStSimplesNacional(DevolucaoIcmsStSimplesNacional devolucaoIcmsStSimplesNacional) {
            DevolucaoIcmsStSimplesNacional.Add(devolucaoIcmsStSimplesNacional);
        }

        /// <inheritdoc />
        public override void EscreverNoArquivo() {
            if (ArquivoTexto.Count == 0) {
                return;
            }

            // The base class writes ISO-8859-1, but this class encodes its lines as UTF-8.
            using (var writer = new StreamWriter(
                File.Open(Path.Combine(CaminhoDoArquivo, Nome), FileMode.Append), Encoding.GetEncoding("UTF-8")
            )) {
                foreach (var item in ArquivoTexto)
                    writer.WriteLine(item);
            }

            ArquivoTexto.Clear();
            Linhas = 0;
        }
    }
}
