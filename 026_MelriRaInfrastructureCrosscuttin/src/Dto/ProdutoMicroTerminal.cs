namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// A product as the micro terminals see it: how it is typed or scanned, whether the scale
    /// weighs it, its price, and the printer that receives its order ticket.
    /// </summary>
    public class ProdutoMicroTerminal
    {
        public ProdutoMicroTerminal(string id, string codigoInterno, string codigoBarras, string descricao, string caminhoImpressora, bool pesavel,
            int avancoImpressora, string impressoraReferencia, string unidade, bool isUnidade, decimal preco, decimal tara)
        {
            Id = id;
            CodigoInterno = codigoInterno;
            CodigoBarras = codigoBarras;
            Descricao = descricao;
            CaminhoImpressora = caminhoImpressora;
            Pesavel = pesavel;
            AvancoImpressora = avancoImpressora;
            ImpressoraReferencia = impressoraReferencia;
            Unidade = unidade;
            IsUnidade = isUnidade;
            Preco = preco;
            Tara = tara;
        }

        public string Id { get; }
        public string CodigoInterno { get; }
        public string CodigoBarras { get; }
        public string Descricao { get; }
        public string CaminhoImpressora { get; }
        public bool Pesavel { get; }
        public int AvancoImpressora { get; }
        public string ImpressoraReferencia { get; }
        public string Unidade { get; }
        public bool IsUnidade { get; }
        public decimal Preco { get; }
        public decimal Tara { get; }
    }
}
