using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// An order taken on a micro terminal for a table or account number: the waiter who took it and
    /// the items, in the order they were entered.
    /// </summary>
    public class Pedido
    {
        private readonly List<ProdutoMicroTerminalQuantidade> _itens = new List<ProdutoMicroTerminalQuantidade>();

        private Pedido(long numero)
        {
            Numero = numero;
        }

        public static Pedido Criar(long numero) => new Pedido(numero);

        public long Numero { get; }

        public VendedorGarcom VendedorGarcom { get; private set; }

        public IEnumerable<ProdutoMicroTerminalQuantidade> Itens => _itens;

        public Pedido ComVendedorGarcom(VendedorGarcom vendedorGarcom)
        {
            VendedorGarcom = vendedorGarcom;
            return this;
        }

        public void AdicionarItem(ProdutoMicroTerminalQuantidade item)
        {
            _itens.Add(item);
        }
    }
}
