namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 54 of IPI: Saída imune.
    /// </summary>
    public class CSTIPI54 : CSTIPISaida, ICSTIPINaoTributado
    {
        public CSTIPI54() : base(54, "Saída imune")
        {
        }
    }
}
