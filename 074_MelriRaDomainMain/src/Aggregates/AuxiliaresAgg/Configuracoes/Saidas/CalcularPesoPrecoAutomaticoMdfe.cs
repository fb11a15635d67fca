/*
 * Holds one yes/no setting on the Boleano base, given either an explicit value or, through the
 * parameterless constructor, whatever default the base assigns.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class CalcularPesoPrecoAutomaticoMdfe : Boleano
    {
        /// <summary>
        /// The fixed Portuguese label travels with the value into the base, so each instance
        /// carries its own display text.
        /// </summary>
        public CalcularPesoPrecoAutomaticoMdfe(bool valor) : base(valor, "Calcular 'Valor total da carga' e 'Total peso bruto' ao informar documentos fiscais")
        {
        }

        public CalcularPesoPrecoAutomaticoMdfe()
        {
            SetValorPadrao(this);
        }
    }
}
