/*
 * One grid entry: two LinhaColuna coordinates and that cell's stock, built by QuantidadeGrade
 * while it parses its grid string.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens
{
    public class ItemQuantidadeGrade
    {
        public ItemQuantidadeGrade(LinhaColuna linha, LinhaColuna coluna, QuantidadeNormal estoque)
        {
            Linha = linha;
            Coluna = coluna;
            Estoque = estoque;
        }

        public LinhaColuna Linha { get; private set; }

        public LinhaColuna Coluna { get; private set; }

        public QuantidadeNormal Estoque { get; private set; }
    }
}
