/*
 * Filter descriptor with code 1, registered in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class Marca : Filtro
    {
        public override string Descricao => "Marca";

        public override int Codigo => Filtros.Marca;
    }
}
