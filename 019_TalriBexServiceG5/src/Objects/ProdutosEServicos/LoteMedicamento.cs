/*
 * One batch of a medicine, linked by MedicamentoId, with its number, decimal quantity, manufacture
 * and expiry dates, and a listed or maximum price.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using System;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class LoteMedicamento
    {
        public int Id { get; set; }

        public string Numero { get; set; }

        public decimal Quantidade { get; set; }

        public DateTime DataFabricacao { get; set; }

        public DateTime DataValidade { get; set; }

        public decimal PrecoTabeladoOuMaximo { get; set; }

        public int MedicamentoId { get; set; }
    }
}
