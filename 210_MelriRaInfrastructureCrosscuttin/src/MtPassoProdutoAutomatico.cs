/*
 * Product step with a fixed product found at construction; FinalizarLancamento decides whether
 * VerificarProdutoAutomatico ends the order.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoProdutoAutomatico : MtPassoProduto
    {
        public MtPassoProdutoAutomatico(string codigoInterno, bool finalizarLancamento, IEnumerable<ProdutoMicroTerminal> produtos) : base(produtos)
        {
            this.CodigoInterno = codigoInterno;
            this.FinalizarLancamento = finalizarLancamento;
            // Null when no product has the given internal code.
            this.Produto = base.Produtos.FirstOrDefault(x => x.CodigoInterno == codigoInterno);
        }

        public string CodigoInterno { get; protected set; }
        public bool FinalizarLancamento { get; protected set; }
        public override bool PassoPrincipal => false;

        /// <summary>
        /// Clears only the entry and keeps the preset product, unlike the base Reset.
        /// </summary>
        public override void Reset()
        {
            this.SegundaLinha = string.Empty;
        }
    }
}
