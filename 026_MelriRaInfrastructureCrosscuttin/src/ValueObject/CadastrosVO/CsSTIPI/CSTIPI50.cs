namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 50 of IPI: Saída tributada.
    /// </summary>
    public class CSTIPI50 : CSTIPISaida, ICSTIPITributado
    {
        public CSTIPI50() : base(50, "Saída tributada")
        {
        }
    }
}
