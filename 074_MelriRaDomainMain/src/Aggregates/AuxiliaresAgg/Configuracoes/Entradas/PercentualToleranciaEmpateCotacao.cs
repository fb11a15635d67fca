/*
 * Decimal setting built on Tipos.Decimal for the percentage tolerance within which quote proposals
 * count as tied; without an argument the value passed is 0.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class PercentualToleranciaEmpateCotacao : Tipos.Decimal
    {
        public PercentualToleranciaEmpateCotacao(decimal valor)
            : base(valor, "Tolerância para considerar propostas empatadas (%)")
        {

        }
        public PercentualToleranciaEmpateCotacao()
            : base(default(decimal), "Tolerância para considerar propostas empatadas (%)")
        {
            // Only the parameterless constructor assigns Entrada.
            Entrada = this;
        }
    }
}
