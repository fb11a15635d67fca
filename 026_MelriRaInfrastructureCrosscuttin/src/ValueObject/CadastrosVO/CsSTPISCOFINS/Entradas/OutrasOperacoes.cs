using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 99 of PIS and COFINS: Outras operações.
    /// </summary>
    public class OutrasOperacoes : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OutrasOperacoes() : base(99, "Outras operações")
        {
        }
    }
}
