using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI
{
    /// <summary>
    /// The base of the CSTs of IPI: each code is a class of its own; the interface it implements
    /// says how IPI is taxed.
    /// </summary>
    public abstract class CSTIPI : CodigoDescricao, ICSTIPI
    {
        protected CSTIPI()
        {
        }

        protected CSTIPI(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
