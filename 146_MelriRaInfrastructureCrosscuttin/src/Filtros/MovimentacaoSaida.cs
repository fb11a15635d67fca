/*
 * Filter descriptor with code 10; like code 9, it is absent from the Filtros registry.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public class MovimentacaoSaida : Filtro
    {
        public override string Descricao => "Movimentação de saída";

        public override int Codigo => Filtros.MovimentacaoSaida;
    }
}
