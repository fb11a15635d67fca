/*
 * Defines integer codes for the payment-form indicators and a factory that turns a code into its
 * indicator object. Dados holds one instance of each of the three indicator types.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public static class IndicadoresFormaPagamento
    {
        public const int AVista = 0;
        public const int APrazo = 1;
        public const int Outros = 2;

        public static IReadOnlyCollection<IndicadorFormaPagamento> Dados
        {
            get
            {
                // A new set is built on every read, so callers never share or alter one
                // collection.
                return new HashSet<IndicadorFormaPagamento> { new APrazo(), new AVista(), new Outros() };
            }
        }
    }

    public class IndicadorFormaPagamentoFactoy
    {
        public IndicadorFormaPagamentoFactoy()
        {

        }

        public virtual IndicadorFormaPagamento Criar(int codigo)
        {
            if (codigo == IndicadoresFormaPagamento.AVista) return new AVista();
            if (codigo == IndicadoresFormaPagamento.APrazo) return new APrazo();
            // Any code other than 0 or 1, including negatives or out-of-range values, falls
            // through to Outros.
            return new Outros();
        }
    }
}
