/*
 * Filter descriptor with code 2, registered in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class Promocao : Filtro
    {
        public override string Descricao => "Promoção";

        public override int Codigo => Filtros.Promocao;
    }
}
