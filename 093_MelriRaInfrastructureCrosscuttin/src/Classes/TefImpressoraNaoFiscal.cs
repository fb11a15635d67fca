namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// A manager whose receipts go to a non-fiscal printer; Tef.ImpressaoNaoFiscal is true when
    /// every manager is one.
    /// </summary>
    public class TefImpressoraNaoFiscal : TefTxt
    {
        public TefImpressoraNaoFiscal(Tef owner) : base(owner)
        {
        }
    }
}
