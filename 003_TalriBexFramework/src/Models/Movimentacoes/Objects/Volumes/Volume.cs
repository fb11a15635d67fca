namespace TalriBex.Framework.Models.Movimentacoes.Objects.Volumes
{
    /// <summary>
    /// A transported volume of an invoice: count, kind, brand, numbering and weights.
    /// </summary>
    public class Volume
    {
        public Volume(int quantidade, string especie, string marca, string numeracao, decimal pesoLiquido, decimal pesoBruto)
        {
            Quantidade = quantidade;
            Especie = especie;
            Marca = marca;
            Numeracao = numeracao;
            PesoLiquido = pesoLiquido;
            PesoBruto = pesoBruto;
        }

        public int Quantidade { get; }
        public string Especie { get; }
        public string Marca { get; }
        public string Numeracao { get; }
        public decimal PesoLiquido { get; }
        public decimal PesoBruto { get; }
    }
}
