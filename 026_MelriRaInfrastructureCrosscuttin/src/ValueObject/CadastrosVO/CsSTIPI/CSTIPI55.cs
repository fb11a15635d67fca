namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 55 of IPI: Saída com suspensão.
    /// </summary>
    public class CSTIPI55 : CSTIPISaida, ICSTIPINaoTributado
    {
        public CSTIPI55() : base(55, "Saída com suspensão")
        {
        }
    }
}
