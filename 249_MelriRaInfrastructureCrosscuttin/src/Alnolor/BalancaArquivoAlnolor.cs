namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

    /// <summary>
    /// Arquivo da balança do tipo Alnolor.
    /// </summary>
    public class BalancaArquivoAlnolor : BalancaArquivoDefault
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public BalancaArquivoAlnolor()
        {
            // The list starts empty, so a file with no items sorted or written has no records.
            this.AlnolorItens = new List<IAlnolor>();
        }

        /// <inheritdoc />
        public override string Nome { get => Path.Combine(this.CaminhoDoArquivo, "Itensmgv.txt"); set { } }

        /// <summary>
        /// Itens do arquivo da balança do tipo Alnolor.
        /// </summary>
        public IList<IAlnolor> AlnolorItens { get; private set; }

        /// <inheritdoc />
        public void AdicionarAlnolorItem(IAlnolor alnolor)
        {
            this.AlnolorItens.Add(alnolor);
            // The list is sorted again after every add, so it is always in CodigoInterno order.
            // The sort is by string, so "10" sorts before "9" unless the codes share the same
            // length. The sort also replaces the list instance, so a reference to AlnolorItens
            // taken earlier will not see later additions.
            this.AlnolorItens = this.AlnolorItens.OrderBy(c => c.CodigoInterno).ToList();
        }
    }
}
