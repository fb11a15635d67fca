namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 02 of IPI: Entrada isenta.
    /// </summary>
    public class CSTIPI02 : CSTIPIEntrada, ICSTIPINaoTributado
    {
        public CSTIPI02() : base(2, "Entrada isenta")
        {
        }
    }
}
