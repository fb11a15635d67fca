using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 67 of PIS and COFINS: Crédito presumido - outras operações.
    /// </summary>
    public class CreditoPresumidoOutrasOperacoes : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public CreditoPresumidoOutrasOperacoes() : base(67, "Crédito presumido - outras operações")
        {
        }
    }
}
