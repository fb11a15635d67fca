/*
 * Holds one monthly total for one account type: the month description, the type description and
 * the summed value.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public class TotalizacaoItemAnual
    {
        private readonly string _mes;
        private readonly string _tipo;
        private readonly decimal _valor;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TotalizacaoItemAnual(string mes, string tipo, decimal valor)
        {
            _mes = mes;
            _tipo = tipo;
            _valor = valor;
        }

        /// <summary>
        /// Leaves Mes and Tipo null and Valor at zero. The fields are readonly, so an instance made
        /// this way can never change.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TotalizacaoItemAnual()
        {
        }

        public virtual string Mes { get { return _mes; } }
        public virtual string Tipo { get { return _tipo; } }
        public virtual decimal Valor { get { return _valor; } }
    }
}
