namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 7: Estrangeira - Adquirida no mercado interno, sem similar nacional, constante em
    /// lista da CAMEX.
    /// </summary>
    public class OrigemEstrangeiraAdquiridaMercadoInternoSemSimilar : OrigemMercadoria, IOrigemEstrangeira
    {
        public OrigemEstrangeiraAdquiridaMercadoInternoSemSimilar() : base(7, "Estrangeira - Adquirida no mercado interno, sem similar nacional, constante em lista da CAMEX")
        {
        }
    }
}
