using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// CST 98 of PIS and COFINS: Outras operações de entrada.
    /// </summary>
    public class OutrasOperacoesDeEntrada : CSTPISCOFINSEntrada, ICSTPISCOFINSOutras
    {
        public OutrasOperacoesDeEntrada() : base(98, "Outras operações de entrada")
        {
        }
    }
}
