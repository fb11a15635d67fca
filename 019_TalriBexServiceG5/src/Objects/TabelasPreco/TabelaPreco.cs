/*
 * Price table with a description, an active flag, a percentage, an OperacaoReajuste operation type
 * and explicit TabelaPrecoItem prices. No price is computed here from the percentage.
 */
using System.Collections.Generic;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.TabelasPreco
{
    public class TabelaPreco
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public string Descricao { get; set; }

        public decimal Percentual { get; set; }

        public OperacaoReajuste TipoOperacao { get; set; }

        public IEnumerable<TabelaPrecoItem> TabelaPrecoItens { get; set; }
    }
}
