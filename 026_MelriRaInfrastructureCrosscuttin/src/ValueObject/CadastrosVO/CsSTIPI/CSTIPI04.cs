namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 04 of IPI: Entrada imune.
    /// </summary>
    public class CSTIPI04 : CSTIPIEntrada, ICSTIPINaoTributado
    {
        public CSTIPI04() : base(4, "Entrada imune")
        {
        }
    }
}
