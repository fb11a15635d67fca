/*
 * Request data for changing the activation code: the current code, an OpcaoCodigoAtivacaoSat
 * option, the new code and its confirmation. It also carries the inherited random session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatTrocarCodigoDeAtivacao : SatNumeroSessao, ISatTrocarCodigoDeAtivacao
    {
        #region Propriedades
        public string CodigoDeAtivacao { set; get; }
        
        public OpcaoCodigoAtivacaoSat OpcaoCodigoAtivacao { set; get; }

        public string NovoCodigo { set; get; }

        public string CofirmacaoNovoCodigo { set; get; }
        #endregion
    }
}
