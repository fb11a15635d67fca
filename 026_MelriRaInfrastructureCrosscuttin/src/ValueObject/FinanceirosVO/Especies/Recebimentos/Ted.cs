namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// A bank transfer (TED or DOC).
    /// </summary>
    public class Ted : EspecieRecebimento
    {
        public Ted() : base(9, "TED")
        {
        }
    }
}
