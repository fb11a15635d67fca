namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 8: Nacional, mercadoria ou bem com conteúdo de importação superior a 70%.
    /// </summary>
    public class OrigemNacionalConteudoImportacaoSuperior70 : OrigemMercadoria
    {
        public OrigemNacionalConteudoImportacaoSuperior70() : base(8, "Nacional, mercadoria ou bem com conteúdo de importação superior a 70%")
        {
        }
    }
}
