/*
 * Session query input: the call's own session number, an activation code and the separate session
 * number being queried.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.Int32;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatConsultarNumeroSessao : ISatNumeroSessao
    {
        string CodigoDeAtivacao { get; set; }
        int NumeroSessaoConsultado { get; set; }
    }
}
