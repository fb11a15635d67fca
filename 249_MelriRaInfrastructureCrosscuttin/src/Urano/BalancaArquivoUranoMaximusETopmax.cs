/*
 * Collects product records for the file Produtos.txt and keeps them ordered by CodigoInterno as
 * each is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Urano
{
    public class BalancaArquivoUranoMaximusETopmax : BalancaArquivoDefault
    {
        public BalancaArquivoUranoMaximusETopmax()
        {
            UranoMaximusETopmaxItens = new List<IUranoMaximusETopmax>();
        }

        public override string Nome
        {
            // The setter discards any value; the name is always Produtos.txt under
            // CaminhoDoArquivo.
            get { return Path.Combine(CaminhoDoArquivo, "Produtos.txt"); }
            set {}
        }

        public IList<IUranoMaximusETopmax> UranoMaximusETopmaxItens { get; private set; }

        public void AdicionarUranoMaximusETopmaxItem(IUranoMaximusETopmax uranoMaximusETopmax)
        {
            UranoMaximusETopmaxItens.Add(uranoMaximusETopmax);

            // CodigoInterno is a string, so the sort compares text, not numbers. For example "10"
            // comes before "9". The property is replaced by a new list on each add.
            UranoMaximusETopmaxItens = UranoMaximusETopmaxItens.OrderBy(data => data.CodigoInterno).ToList();
        }
    }
}
