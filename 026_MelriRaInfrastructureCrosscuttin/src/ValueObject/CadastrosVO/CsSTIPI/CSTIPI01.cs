namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 01 of IPI: Entrada tributada com alíquota zero.
    /// </summary>
    public class CSTIPI01 : CSTIPIEntrada, ICSTIPINaoTributado
    {
        public CSTIPI01() : base(1, "Entrada tributada com alíquota zero")
        {
        }
    }
}
