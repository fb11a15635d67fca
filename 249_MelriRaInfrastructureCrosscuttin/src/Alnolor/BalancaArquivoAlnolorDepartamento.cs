namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;

    /// <summary>
    /// Arquivo da balança do tipo Alnolor.
    /// </summary>
    public class BalancaArquivoAlnolorDepartamento : BalancaArquivoDefault
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public BalancaArquivoAlnolorDepartamento()
        {
            // The list starts empty, and it only grows through AdicionarAlnolorDepartamento.
            this.AlnolorDepartamentos = new List<IAlnolorDepartamento>();
        }

        /// <inheritdoc />
        public override string Nome { get => Path.Combine(this.CaminhoDoArquivo, "Depto.txt"); set { } }

        /// <summary>
        /// Itens do arquivo da balança do tipo Alnolor.
        /// </summary>
        public IList<IAlnolorDepartamento> AlnolorDepartamentos { get; private set; }

        /// <inheritdoc />
        public void AdicionarAlnolorDepartamento(IAlnolorDepartamento alnolorDepartamento)
        {
            this.AlnolorDepartamentos.Add(alnolorDepartamento);
            // The list is re-sorted by Codigo after every add, so departments are always written
            // in numeric code order. Duplicate codes are kept. The sort creates a new list, so
            // references taken before the add go stale.
            AlnolorDepartamentos = AlnolorDepartamentos.OrderBy(c => c.Codigo).ToList();
        }
    }
}
