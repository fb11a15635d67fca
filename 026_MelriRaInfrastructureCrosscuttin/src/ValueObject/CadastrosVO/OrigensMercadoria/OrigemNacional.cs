namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 0: Nacional, exceto as indicadas nos códigos 3, 4, 5 e 8.
    /// </summary>
    public class OrigemNacional : OrigemMercadoria
    {
        public OrigemNacional() : base(0, "Nacional, exceto as indicadas nos códigos 3, 4, 5 e 8")
        {
        }
    }
}
