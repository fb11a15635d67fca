namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI of an incoming operation (00 to 49).
    /// </summary>
    public abstract class CSTIPIEntrada : CSTIPI
    {
        protected CSTIPIEntrada()
        {
        }

        protected CSTIPIEntrada(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
