namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// A CST of IPI of an outgoing operation (50 to 99).
    /// </summary>
    public abstract class CSTIPISaida : CSTIPI
    {
        protected CSTIPISaida()
        {
        }

        protected CSTIPISaida(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
