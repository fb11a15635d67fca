namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 6: Estrangeira - Importação direta, sem similar nacional, constante em lista da
    /// CAMEX.
    /// </summary>
    public class OrigemEstrangeiraImportacaoDiretaSemSimilar : OrigemMercadoria, IOrigemEstrangeira
    {
        public OrigemEstrangeiraImportacaoDiretaSemSimilar() : base(6, "Estrangeira - Importação direta, sem similar nacional, constante em lista da CAMEX")
        {
        }
    }
}
