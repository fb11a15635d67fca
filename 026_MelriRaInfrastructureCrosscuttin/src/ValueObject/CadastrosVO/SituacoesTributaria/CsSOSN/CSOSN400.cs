using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN
{
    /// <summary>
    /// CSOSN 400 of ICMS: Não tributada pelo Simples Nacional.
    /// </summary>
    public class CSOSN400 : CSOSN, INaoTributado
    {
        public CSOSN400() : base(400, "Não tributada pelo Simples Nacional", Tributacao.NaoTributada, 41)
        {
        }
    }
}
