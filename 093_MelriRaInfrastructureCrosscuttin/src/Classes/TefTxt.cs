/*
 * Gives TefDefault a TefRespTxt response whose TipoGerenciadorPadrao comes from this instance's
 * Tipo.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    // ReSharper disable once InconsistentNaming
    public class TefTxt : TefDefault
    {
        public TefTxt(Tef owner)
            : base(owner)
        {
            Resp = new TefRespTxt { TipoGerenciadorPadrao = Tipo };
        }
    }
}
