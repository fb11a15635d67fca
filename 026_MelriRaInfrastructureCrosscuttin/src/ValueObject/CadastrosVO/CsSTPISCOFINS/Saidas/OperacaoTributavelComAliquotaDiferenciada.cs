using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 02 of PIS and COFINS: Operação tributável com alíquota diferenciada.
    /// </summary>
    public class OperacaoTributavelComAliquotaDiferenciada : CSTPISCOFINSSaida, ICSTPISCOFINSTributado
    {
        public OperacaoTributavelComAliquotaDiferenciada() : base(2, "Operação tributável com alíquota diferenciada")
        {
        }
    }
}
