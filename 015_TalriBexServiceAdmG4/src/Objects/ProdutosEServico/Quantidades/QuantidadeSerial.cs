/*
 * Extends QuantidadeNormal with serial items built from strings; Quantidade is not checked against
 * how many serials there are.
 */
using System.Collections.Generic;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades
{
    public class QuantidadeSerial : QuantidadeNormal
    {
        public QuantidadeSerial(decimal quantidade, decimal quantidadeMinima, decimal quantidadeMaxima, IEnumerable<string> seriais)
            : base(quantidade, quantidadeMinima, quantidadeMaxima)
        {
            GerarQuantidades(seriais);
        }

        /// <summary>
        /// Public, so callers can replace Itens later; ToList builds a new list, so later changes
        /// to the source sequence are not seen.
        /// </summary>
        public void GerarQuantidades(IEnumerable<string> seriais)
        {
            Itens = seriais.Select(serial => (ItemQuantidadeSerial)serial).ToList();
        }

        public IEnumerable<ItemQuantidadeSerial> Itens { get; private set; }
    }
}
