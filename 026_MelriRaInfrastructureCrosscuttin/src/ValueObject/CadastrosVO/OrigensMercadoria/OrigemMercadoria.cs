using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// The origin of the goods (table A of the tax situation codes), the digit written before the
    /// CST or CSOSN of ICMS.
    /// </summary>
    public abstract class OrigemMercadoria : CodigoDescricao
    {
        protected OrigemMercadoria()
        {
        }

        protected OrigemMercadoria(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
