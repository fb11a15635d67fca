namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A pre-sale or auxiliary document from which a fiscal receipt was issued.
    /// </summary>
    public class EmitidoCupomFiscal : SituacaoMovimentacao
    {
        public EmitidoCupomFiscal() : base(15, "Emitido cupom fiscal", "#2E8B57", "Emitir cupom fiscal")
        {
        }
    }
}
