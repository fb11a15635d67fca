/*
 * Filter descriptor with code 6, registered alongside codes 4 and 5 in the Filtros lookup.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class TributacaoMunicipal : Filtro
    {
        public override string Descricao => "Tributação municipal";

        public override int Codigo => Filtros.TributacaoMunicipal;
    }
}
