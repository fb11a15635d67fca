/*
 * Filter descriptor with code 3, registered in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class SubGrupo : Filtro
    {
        public override string Descricao => "SubGrupo";

        public override int Codigo => Filtros.SubGrupo;
    }
}
