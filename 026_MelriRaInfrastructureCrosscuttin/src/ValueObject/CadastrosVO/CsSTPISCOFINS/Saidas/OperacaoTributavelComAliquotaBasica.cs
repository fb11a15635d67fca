using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 01 of PIS and COFINS: Operação tributável com alíquota básica.
    /// </summary>
    public class OperacaoTributavelComAliquotaBasica : CSTPISCOFINSSaida, ICSTPISCOFINSTributado
    {
        public OperacaoTributavelComAliquotaBasica() : base(1, "Operação tributável com alíquota básica")
        {
        }
    }
}
