namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 52 of IPI: Saída isenta.
    /// </summary>
    public class CSTIPI52 : CSTIPISaida, ICSTIPINaoTributado
    {
        public CSTIPI52() : base(52, "Saída isenta")
        {
        }
    }
}
