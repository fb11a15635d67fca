/*
 * Gives ProdutoEmpresaDto a null-object subclass. Each overridden property returns a fixed neutral
 * value (empty string, false, zero or DateTime.MinValue) or a new instance of the matching Null
 * DTO. Code that reads a product's company data, including the nested Estoque, Localizacao or tax
 * descriptions, gets usable defaults instead of null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoEmpresaDtoNull : ProdutoEmpresaDto
    {
        /// <summary>
        /// Object-valued properties build a new null-object on every read, so changes made to a
        /// returned object are lost and two reads give different instances.
        /// </summary>
        public override EstoqueDto Estoque => new EstoqueDtoNull();
        public override LocalizacaoDto Localizacao => new LocalizacaoDtoNull();

        public override string NumeroFichaConteudoImportacao => string.Empty;
        public override bool ConsumoProprio => false;
        public override EntityDescricaoDto TributacaoEstadual => new EntityDescricaoDtoNull();
        public override EntityDescricaoDto TributacaoIs => new EntityDescricaoDtoNull();
        public override string TributacaoEstadualReferencia => string.Empty;
        public override string ChaveTributacaoEstadual => string.Empty;
        public override decimal ValorCustoMedio => decimal.Zero;
        /// <summary>
        /// DateTime.MinValue sorts before every real date, so comparisons treat these dates as the
        /// earliest possible.
        /// </summary>
        public override System.DateTime DataUltimaCompra => System.DateTime.MinValue;
        public override System.DateTime DataUltimaVenda => System.DateTime.MinValue;
        public override decimal ValorPrecoUltimaCompra => decimal.Zero;
        public override ReferenciaPrecoEtiquetaDto ReferenciaPrecoEtiqueta => new ReferenciaPrecoEtiquetaDtoNull();
        public override string CodigoEspecificadorSubstituicaoTributaria => string.Empty;
        public override string CodigoBeneficioFiscalUf => string.Empty;
        public override bool SistematicaAtacadista => false;
        public override string CodigoBeneficioFiscalCreditoPresumido => string.Empty;
        public override decimal PercentualCreditoPresumido => decimal.Zero;
        public override string CodigoInformacaoAdicionalUf => string.Empty;
        public override string CodigoItemIndiceParticipacaoMunicipio => string.Empty;
        public override decimal Tara => decimal.Zero;
        public override EntityDescricaoDto VasilhameDescricao => new EntityDescricaoDtoNull();
        public override string VasilhameProdutoServicoEmpresaReferencia => string.Empty;
        public ProdutoEmpresaDtoNull()
        {

        }
    }
}
