namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// CST 49 of IPI: Outras entradas.
    /// </summary>
    public class CSTIPI49 : CSTIPIEntrada, ICSTIPIOutras
    {
        public CSTIPI49() : base(49, "Outras entradas")
        {
        }
    }
}
