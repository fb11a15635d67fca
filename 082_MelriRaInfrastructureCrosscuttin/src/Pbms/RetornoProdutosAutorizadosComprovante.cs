/*
 * Pairs the receipt lines to print with the authorized products; the constructor stores both
 * sequences as given.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public class RetornoProdutosAutorizadosComprovante
    {
        public RetornoProdutosAutorizadosComprovante(IEnumerable<string> recibo, IEnumerable<ProdutoAutorizado> produtosAutorizados)
        {
            ReciboImpressao = recibo;
            ProdutosAutorizados = produtosAutorizados;
        }

        public IEnumerable<string> ReciboImpressao { get; protected set; }

        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; }
    }
}
