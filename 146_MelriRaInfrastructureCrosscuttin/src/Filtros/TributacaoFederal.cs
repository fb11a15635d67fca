/*
 * Filter descriptor with code 4, registered in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class TributacaoFederal : Filtro
    {
        public override string Descricao => "Tributação federal";

        public override int Codigo => Filtros.TributacaoFederal;
    }
}
