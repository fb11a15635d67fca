/*
 * Boolean setting for showing records dated in the coming days in daily management; the value
 * constructor passes the flag and its label to Boleano.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MostrarDiasFuturosGerenciamentoDiario : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano
    {
        public MostrarDiasFuturosGerenciamentoDiario(bool valor) : base(valor, "Mostrar registros com data nos próximos")
        {
        }

        public MostrarDiasFuturosGerenciamentoDiario()
        {
        }
    }
}
