using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// The origins of the goods, by their code.
    /// </summary>
    public class OrigemMercadoriaValueObjectRepository : ValueObjectRepository<OrigemMercadoria>
    {
        /// <summary>
        /// The code of the national origin, taken when an item has none.
        /// </summary>
        public const int OrigemMercadoriaNacional = 0;

        public override IReadOnlyCollection<OrigemMercadoria> Dados => new List<OrigemMercadoria>
        {
            new OrigemNacional(), new OrigemEstrangeiraImportacaoDireta(),
            new OrigemEstrangeiraAdquiridaMercadoInterno(),
            new OrigemNacionalConteudoImportacaoSuperior40(),
            new OrigemNacionalProcessoProdutivoBasico(),
            new OrigemNacionalConteudoImportacaoInferior40(),
            new OrigemEstrangeiraImportacaoDiretaSemSimilar(),
            new OrigemEstrangeiraAdquiridaMercadoInternoSemSimilar(),
            new OrigemNacionalConteudoImportacaoSuperior70()
        };
    }
}
