/*
 * Filter descriptor with code 5, registered in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class TributacaoEstadual : Filtro
    {
        public override string Descricao => "Tributação estadual";

        public override int Codigo => Filtros.TributacaoEstadual;
    }
}
