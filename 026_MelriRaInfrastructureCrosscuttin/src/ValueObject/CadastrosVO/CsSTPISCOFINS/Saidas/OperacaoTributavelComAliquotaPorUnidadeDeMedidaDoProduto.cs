using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 03 of PIS and COFINS: Operação tributável com alíquota por unidade de medida de produto.
    /// </summary>
    public class OperacaoTributavelComAliquotaPorUnidadeDeMedidaDoProduto : CSTPISCOFINSSaida, ICSTPISCOFINSTributado
    {
        public OperacaoTributavelComAliquotaPorUnidadeDeMedidaDoProduto() : base(3, "Operação tributável com alíquota por unidade de medida de produto")
        {
        }
    }
}
