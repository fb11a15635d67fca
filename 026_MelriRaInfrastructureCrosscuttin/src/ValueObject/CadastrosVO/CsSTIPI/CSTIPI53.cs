namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 53 of IPI: Saída não tributada.
    /// </summary>
    public class CSTIPI53 : CSTIPISaida, ICSTIPINaoTributado
    {
        public CSTIPI53() : base(53, "Saída não tributada")
        {
        }
    }
}
