/*
 * Total-memory request bounded by a COO range; start and end may be equal.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaTotalCoo : EcfArquivoMemoriaTotal
    {
        public int CooInicial { get; set; }
        public int CooFinal { get; set; }

        /// <summary>
        /// For example, 5..5 passes and 6..5 fails.
        /// </summary>
        public override bool Valido => base.Valido && CooFinal >= CooInicial;
    }
}
