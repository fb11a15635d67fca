/*
 * Request for the end-to-end test: the sale data to send, plus the inherited random session
 * number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatTesteFimAFim : SatNumeroSessao, ISatTesteFimAFim
    {
        #region Propriedades
        public string DadosVenda { set; get; }
        #endregion
    }
}
