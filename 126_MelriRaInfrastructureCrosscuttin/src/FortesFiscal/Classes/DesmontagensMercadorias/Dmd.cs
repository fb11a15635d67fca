namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.DesmontagensMercadorias
{
    /// <summary>
    /// Registro “DMD” – Identificação dos Itens Descompostos
    /// </summary>
    public class Dmd : Interfaces.IRegistro
    {
        /// <summary>
        /// Parameterless constructor used only by Criar; the product and quantity start at zero.
        /// </summary>
        private Dmd() { }

        /// <summary>
        /// Copy constructor used by Build so each Com call returns an instance with both fields.
        /// </summary>
        private Dmd(int produto, decimal quantidade)
        {
            Produto = produto;
            Quantidade = quantidade;
        }

        public string Tipo => "DMD";
        /// <summary>
        /// N(9,0)	Código do Produto que foi descomposto na Desmontagem da Mercadoria
        /// </summary>
        public int Produto { get; protected set; }
        /// <summary>
        /// N(11,3) Quantidade do produto Descomposto na Desmontagem da Mercadoria.
        /// </summary>
        public decimal Quantidade { get; protected set; }


        /// <summary>
        /// Only the product code and the quantity follow Tipo. The quantity is written with 3
        /// decimals to match N(11,3).
        /// </summary>
        public string ObterLinha()
        {
            return
                $"{Tipo}" +
                $"{Formatos.FormatarInteiro(Produto)}" +
                $"{Formatos.FormatarNumerico(Quantidade, 3)}";
        }

        /// <summary>
        /// Copies the state; the Com method has already changed the instance it was called on.
        /// </summary>
        protected Dmd Build() => new Dmd(Produto, Quantidade);

        public static Dmd Criar() => new Dmd();

        /// <summary>
        /// N(9,0)	Código do Produto que foi descomposto na Desmontagem da Mercadoria
        /// </summary>
        public Dmd ComProduto(int produto)
        {
            Produto = produto;

            return Build();
        }
        /// <summary>
        /// N(11,3) Quantidade do produto Descomposto na Desmontagem da Mercadoria.
        /// </summary>
        public Dmd ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return Build();
        }
    }
}
