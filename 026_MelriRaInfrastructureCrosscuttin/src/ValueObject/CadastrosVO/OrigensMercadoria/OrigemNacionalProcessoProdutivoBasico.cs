namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 4: Nacional, cuja produção tenha sido feita em conformidade com os processos
    /// produtivos básicos.
    /// </summary>
    public class OrigemNacionalProcessoProdutivoBasico : OrigemMercadoria
    {
        public OrigemNacionalProcessoProdutivoBasico() : base(4, "Nacional, cuja produção tenha sido feita em conformidade com os processos produtivos básicos")
        {
        }
    }
}
