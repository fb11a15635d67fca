namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 03 of IPI: Entrada não tributada.
    /// </summary>
    public class CSTIPI03 : CSTIPIEntrada, ICSTIPINaoTributado
    {
        public CSTIPI03() : base(3, "Entrada não tributada")
        {
        }
    }
}
