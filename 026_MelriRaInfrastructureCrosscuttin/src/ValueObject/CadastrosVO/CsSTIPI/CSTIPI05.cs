namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 05 of IPI: Entrada com suspensão.
    /// </summary>
    public class CSTIPI05 : CSTIPIEntrada, ICSTIPINaoTributado
    {
        public CSTIPI05() : base(5, "Entrada com suspensão")
        {
        }
    }
}
