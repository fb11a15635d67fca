namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 99 of IPI: Outras saídas.
    /// </summary>
    public class CSTIPI99 : CSTIPISaida, ICSTIPIOutras
    {
        public CSTIPI99() : base(99, "Outras saídas")
        {
        }
    }
}
