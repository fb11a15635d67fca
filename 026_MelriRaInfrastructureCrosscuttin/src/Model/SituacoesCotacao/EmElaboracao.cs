namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation being drawn up; the situation a new quotation starts in.
    /// </summary>
    public class EmElaboracao : SituacaoCotacao, ICotacaoEmAndamento
    {
        public EmElaboracao() : base(1, "Em elaboração", "#808080", "Elaborar")
        {
        }
    }
}
