/*
 * Holds the couvert artístico amount added to a fiscal document total. It is built on the Tipos
 * Decimal type, since System.Decimal is a struct and cannot be a base class.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class CouvertArtistico : Decimal
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CouvertArtistico(decimal valor)
            : base(valor, "Valor à acrescentar no total do documento fiscal referente ao couvert artístico")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CouvertArtistico()
        {
            // The parameterless constructor takes no amount and hands this instance to
            // Inicializar.
            Inicializar(this);
        }

        #endregion
    }
}
