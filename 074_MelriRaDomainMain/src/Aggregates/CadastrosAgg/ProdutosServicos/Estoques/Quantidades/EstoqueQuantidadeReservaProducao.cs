/*
 * Reservation for production that overrides Decrementar so that the result keeps this subclass
 * type instead of the base reservation type.
 */
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public partial class EstoqueQuantidadeReservaProducao : EstoqueQuantidadeReserva
    {
        /// <summary>
        /// Callers that hold a base EstoqueQuantidadeReserva still get an
        /// EstoqueQuantidadeReservaProducao back at runtime.
        /// </summary>
        public override EstoqueQuantidadeReserva Decrementar()
        {
            return new EstoqueQuantidadeReservaProducao(this);
        }

        public EstoqueQuantidadeReservaProducao()
        {

        }



    }

}
