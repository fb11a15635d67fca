/*
 * Boleano setting that passes its flag to the base with a label about showing overdue records in
 * daily management.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MostrarDiasAtrasadosGerenciamentoDiario : Boleano
    {
        public MostrarDiasAtrasadosGerenciamentoDiario(bool valor) : base(valor, "Mostrar registros com dias em atraso inferior ou igual a") { }

        /// <summary>
        /// When built without a value, base() runs, then this object is passed to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public MostrarDiasAtrasadosGerenciamentoDiario() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
