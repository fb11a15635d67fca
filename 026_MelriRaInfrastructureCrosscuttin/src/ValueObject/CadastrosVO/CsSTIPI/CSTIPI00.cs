namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 00 of IPI: Entrada com recuperação de crédito.
    /// </summary>
    public class CSTIPI00 : CSTIPIEntrada, ICSTIPITributado
    {
        public CSTIPI00() : base(0, "Entrada com recuperação de crédito")
        {
        }
    }
}
