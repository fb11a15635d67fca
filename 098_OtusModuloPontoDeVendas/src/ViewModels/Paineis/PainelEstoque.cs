/*
 * Confirms the stock of a ProdutoLocal handed in from outside: F2 calls ConfirmarEstoque on it.
 * Loading only restores focus, and unloading clears the inherited Campos collection.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEstoque :  PainelInteracao<PainelEstoque>
    {
        private ProdutoLocal _produtoLocal;

        public PainelEstoque()
        {
        }

        public PainelEstoque(Seletor<IPainel> seletor) : base(seletor)
        {
        }

        /// <summary>
        /// Must run before F2 is pressed, because F2Method uses _produtoLocal without a null check.
        /// </summary>
        public void SetarProdutoServicoLocal(ProdutoLocal produtoLocal)
        {
            _produtoLocal = produtoLocal;
        }

        public override void Load()
        {
            RecuperarFoco();
        }

        public override void UnLoad()
        {
            // Clearing Campos on unload means a later Load starts with no fields left over from
            // the previous visit.
            Campos.Clear();
        }

        public override bool PodeVoltar()
        {
            return true;
        }
        

        public override void Dispose()
        {
            
        }

        protected override void F2Method()
        {
            _produtoLocal.ConfirmarEstoque();
        }
        
        public override string Titulo => "Estoque";
    }
}
