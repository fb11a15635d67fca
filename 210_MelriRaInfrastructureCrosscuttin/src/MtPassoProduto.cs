/*
 * Product step, marked as the main step, resolving the entry by internal code or barcode.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoProduto : MtPasso
    {
        public override bool PassoPrincipal { get; } = true;
        protected readonly IEnumerable<ProdutoMicroTerminal> Produtos;

        public MtPassoProduto(IEnumerable<ProdutoMicroTerminal> produtos)
        {
            this.Produtos = produtos;
        }

        public override string PrimeiraLinha => "INFORME O PRODUTO: ";
        public ProdutoMicroTerminal Produto { get; protected set; }

        public override void SetarSegundaLinha(string dado)
        {
            base.SetarSegundaLinha(dado);
            // The first product whose internal code or barcode equals the entry wins; no match
            // throws with the entry shown.
            var produto = this.Produtos.FirstOrDefault(x => x.CodigoInterno == dado || x.CodigoBarras == dado);
            if (produto != null)
                this.Produto = produto;
            else
                throw new MicroTerminalCodigoInvalidoException(dado);
        }

        /// <summary>
        /// Clears the chosen product as well as the entry.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.Produto = null;
        }
    }
}
