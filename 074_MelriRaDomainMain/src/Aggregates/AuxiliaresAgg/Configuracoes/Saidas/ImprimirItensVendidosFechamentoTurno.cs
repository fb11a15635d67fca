/*
 * Boleano setting whose flag is forwarded to the base along with a label about printing sold items
 * in the shift-closing report.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirItensVendidosFechamentoTurno : Boleano
    {
        public ImprimirItensVendidosFechamentoTurno(bool valor) : base(valor, "Imprimir itens vendidos no relatório de fechamento do turno") { }

        /// <summary>
        /// When built with no value, the object is first initialized by base() and then passed to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public ImprimirItensVendidosFechamentoTurno() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
