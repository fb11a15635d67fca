/*
 * Wraps an order DTO with a readable status for display. Criar gives an empty builder.
 * ComPedidoIfood then returns a new instance, leaving the builder behind.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PedidoIfoodLocal
    {
        private PedidoIfoodLocal()
        {
            
        }

        private PedidoIfoodLocal(PedidoIfoodDto pedidoIfood)
        {
            PedidoIfood = pedidoIfood;
            // Computed once here, so it stays as it was when later changes are made to the DTO's
            // Situacao; a null DTO throws here.
            Situacao = pedidoIfood.Situacao.RetornarDescricao();
        }

        public PedidoIfoodDto PedidoIfood { get; protected set; }
        public string Situacao { get; protected set; }

        public static PedidoIfoodLocal Criar()
        {
            return new PedidoIfoodLocal();
        }

        private PedidoIfoodLocal Build()
        {
            return new PedidoIfoodLocal(PedidoIfood);
        }

        public PedidoIfoodLocal ComPedidoIfood(PedidoIfoodDto pedidoIfood)
        {
            PedidoIfood = pedidoIfood;
            // Build copies PedidoIfood into a fresh instance through the constructor above, which
            // also fills Situacao.
            return Build();
        }

        public override string ToString()
        {
            return $"Número: {PedidoIfood.Numero} Cliente: {PedidoIfood.NomeCliente}";
        }
    }
}
