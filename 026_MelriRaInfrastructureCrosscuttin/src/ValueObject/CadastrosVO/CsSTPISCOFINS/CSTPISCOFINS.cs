using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// The base of the CSTs of PIS and COFINS: each code is a class of its own; the interfaces it
    /// implements say how the contribution is taxed and written.
    /// </summary>
    public abstract class CSTPISCOFINS : CodigoDescricao, ICSTPISCOFINS
    {
        protected CSTPISCOFINS()
        {
        }

        protected CSTPISCOFINS(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
