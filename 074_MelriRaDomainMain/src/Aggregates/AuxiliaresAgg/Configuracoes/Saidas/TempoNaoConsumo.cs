/*
 * Defines an integer setting for the minutes after a table's last order before its status changes
 * to 'SEM CONSUMO'; the value and label go to Inteiro.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TempoNaoConsumo : Inteiro
    {
        public TempoNaoConsumo(int valor)
            : base(valor, "Alterar status para 'SEM CONSUMO' após (minutos) do último pedido da mesa")
        {
        }

        /// <summary>
        /// Without arguments the setting starts at 10 minutes, while the factory default is 0.
        /// </summary>
        public TempoNaoConsumo()
        {
            Valor = 10;
            ValorPadraoDeFabrica = 0;
        }
    }
}
