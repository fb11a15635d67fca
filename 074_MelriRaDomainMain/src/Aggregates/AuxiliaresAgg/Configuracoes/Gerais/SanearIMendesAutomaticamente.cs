/*
 * Holds one on/off setting on the Boleano base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class SanearIMendesAutomaticamente : Boleano
    {
        /// <summary>
        /// The base receives the flag plus fixed text about sanitizing changed products
        /// automatically.
        /// </summary>
        public SanearIMendesAutomaticamente(bool valor)
            : base(valor, "Sanear produtos alterados automaticamente")
        {
        }

        public SanearIMendesAutomaticamente()
            : base()
        {
        }
    }
}
