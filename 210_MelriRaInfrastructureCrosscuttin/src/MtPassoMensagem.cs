/*
 * Message step whose first line is set at runtime; with iteration disabled, CapturarTecla ignores
 * input while it is current.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoMensagem : MtPasso
    {
        private string _primeiraLinha;
        public override string PrimeiraLinha => this._primeiraLinha;

        public void SetarPrimeiraLinha(string primeiraLinha)
        {
            this._primeiraLinha = primeiraLinha;
        }

        public override bool PermiteIteracao => false;
    }
}
