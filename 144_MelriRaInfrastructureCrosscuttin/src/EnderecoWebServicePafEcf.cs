/*
 * Keeps a list of per-state web service entries and writes it to a fixed XML file name, resolved
 * against the current working directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    using File = System.IO.File;
    public class EnderecoWebServicePafEcf
    {
        public string Arquivo
        {
            get { return "EnderecoWebServicePafEcf.xml"; }
        }

        public List<UfWebServicePafEcf> Ufs { get; set; }

        public EnderecoWebServicePafEcf()
        {
            Ufs = new List<UfWebServicePafEcf>();
        }

        /// <summary>
        /// Skips null and any entry whose Codigo is already listed, so the first entry added for a
        /// state code is kept.
        /// </summary>
        public void AdicionarUf(UfWebServicePafEcf uf)
        {
            if (uf != null && !Ufs.Any(x => x.Codigo == uf.Codigo))
                Ufs.Add(uf);
        }

        /// <summary>
        /// Writes only when the file does not exist yet, so an existing file is never overwritten.
        /// </summary>
        public void Salvar()
        {
            if (!File.Exists(this.Arquivo))
            {
                HelperXml.GerarArquivo(this, this.Arquivo);
            }
        }
    }
}
