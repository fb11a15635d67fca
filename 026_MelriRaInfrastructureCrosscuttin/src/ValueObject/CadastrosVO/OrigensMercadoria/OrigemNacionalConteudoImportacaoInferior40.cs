namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 5: Nacional, mercadoria ou bem com conteúdo de importação inferior ou igual a 40%.
    /// </summary>
    public class OrigemNacionalConteudoImportacaoInferior40 : OrigemMercadoria
    {
        public OrigemNacionalConteudoImportacaoInferior40() : base(5, "Nacional, mercadoria ou bem com conteúdo de importação inferior ou igual a 40%")
        {
        }
    }
}
