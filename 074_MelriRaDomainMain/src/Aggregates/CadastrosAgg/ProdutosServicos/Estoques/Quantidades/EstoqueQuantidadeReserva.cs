/*
 * Reservation kind of typed stock quantity, whose Decrementar produces a new reservation object
 * rather than returning this instance.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public partial class EstoqueQuantidadeReserva : EstoqueQuantidadeTipo
    {
        /// <summary>
        /// Virtual so that subclasses can return an instance of their own type from the same call.
        /// </summary>
        public virtual EstoqueQuantidadeReserva Decrementar()
        {
            return new EstoqueQuantidadeReserva(this);
        }

        public EstoqueQuantidadeReserva()
        {

        }

    }

}
