/*
 * Extends QuantidadeNormal with per-cell grid stock parsed from a bracketed string at
 * construction. Each well-formed group yields one ItemQuantidadeGrade, and a cell whose own
 * quantity is not positive falls back to the product's overall quantity.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades
{
    public class QuantidadeGrade : QuantidadeNormal
    {
        public QuantidadeGrade(decimal quantidade, decimal quantidadeMinima, decimal quantidadeMaxima, string quantidadeGrade)
          : base(quantidade, quantidadeMinima, quantidadeMaxima)
        {
            GerarQuantidades(quantidadeGrade, quantidade);
        }

        private void GerarQuantidades(string quantidadesGrade, decimal quantidadeItem)
        {
            // For '[P,AZUL=3][M,VERDE=0]' with quantity 10, each group splits on ',' and '=' into
            // three parts, giving stocks 3 and 10; groups without exactly three parts, or with an
            // empty first or second part, are dropped.
            Itens = quantidadesGrade.Split(']')
                .Where(qg => qg.IsNotNullOrEmpty())
                .Select(qtdGrade => qtdGrade.Replace("[", "").Split(',', '='))
                .Where(itens => itens.Length == 3)
                .Select(itens => new {coluna = itens[0], linha = itens[1], quantidade = itens[2].ToDecimal()})
                .Where(a => a.coluna.IsNotNullOrEmpty() && a.linha.IsNotNullOrEmpty())
                .Select(a => new ItemQuantidadeGrade((LinhaColuna)a.coluna, (LinhaColuna)a.linha,
                    a.quantidade > 0 ? a.quantidade : quantidadeItem)).ToList();
        }

        public IEnumerable<ItemQuantidadeGrade> Itens { get; private set; }
    }
}
