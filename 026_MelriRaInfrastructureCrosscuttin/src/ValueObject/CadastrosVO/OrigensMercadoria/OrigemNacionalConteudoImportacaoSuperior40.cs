namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 3: Nacional, mercadoria ou bem com conteúdo de importação superior a 40% e inferior
    /// ou igual a 70%.
    /// </summary>
    public class OrigemNacionalConteudoImportacaoSuperior40 : OrigemMercadoria
    {
        public OrigemNacionalConteudoImportacaoSuperior40() : base(3, "Nacional, mercadoria ou bem com conteúdo de importação superior a 40% e inferior ou igual a 70%")
        {
        }
    }
}
