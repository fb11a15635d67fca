/*
 * Mirror-file request bounded by an initial and a final COO number. Validity adds a range check to
 * the base rule.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoEspelhoMemoriaFitaDetalheCoo : EcfArquivoEspelhoMemoriaFitaDetalhe
    {
        public int CooInicial { get; set; }

        public int CooFinal { get; set; }

        public override bool Valido
        {
            get
            {
                // Equal bounds are valid. Only a final value below the initial one fails.
                return base.Valido && !(CooFinal < CooInicial);
            }
        }
    }
}
