/*
 * Input for changing the activation code: the current code, which kind of code it is, and the new
 * code given twice, as NovoCodigo and CofirmacaoNovoCodigo.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatTrocarCodigoDeAtivacao : ISatNumeroSessao
    {
        string CodigoDeAtivacao { get; set; }
        OpcaoCodigoAtivacaoSat OpcaoCodigoAtivacao { get; set; }
        string NovoCodigo { get; set; }
        string CofirmacaoNovoCodigo { get; set; }
    }
}
