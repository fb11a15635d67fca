namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 51 of IPI: Saída tributada com alíquota zero.
    /// </summary>
    public class CSTIPI51 : CSTIPISaida, ICSTIPINaoTributado
    {
        public CSTIPI51() : base(51, "Saída tributada com alíquota zero")
        {
        }
    }
}
