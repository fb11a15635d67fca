namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
    using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
    using MelriRa.Application.Main.Dto.Cadastros.Linhas;
    using MelriRa.Application.Main.Dto.Cadastros.Marcas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP;

    /// <inheritdoc />
    public class ProdutoDtoNull : ProdutoDto
        {
        /// <inheritdoc />
        public override string CodigoIMendes => string.Empty;

        /// <inheritdoc />
        public override string DescricaoIMendes => string.Empty;

        /// <inheritdoc />
        public override bool Refeicao => false;

        /// <inheritdoc />
        public override bool InativarSaneamento => false;

        /// <inheritdoc />
        public override bool InativarSaneamentoAutomatizado => false;

        /// <inheritdoc />
        public override bool CodigoBarrasArtificial => false;

        /// <inheritdoc />
        public override IEnumerable<CodigoBarraAlternativoDto> CodigosBarrasAlternativos => Enumerable.Empty<CodigoBarraAlternativoDtoNull>();

        /// <inheritdoc />
        public override bool PossuiCodigosBarrasAlternativos => false;

        /// <inheritdoc />
        public override string InformacaoNutricionalReferencia => string.Empty;

        /// <inheritdoc />
        public override string InformacaoExtraReferencia => string.Empty;

        /// <inheritdoc />
        public override InformacaoNutricionalDto InformacaoNutricional => new InformacaoNutricionalDtoNull();

        /// <inheritdoc />
        public override InformacaoExtraDto InformacaoExtra => new InformacaoExtraDtoNull();

        /// <inheritdoc />
        public override string CodigoBarras => string.Empty;

        /// <inheritdoc />
        public override string CodigoBarrasTributavel => string.Empty;

        /// <inheritdoc />
        public override byte[] Imagem => new byte[0];

        /// <inheritdoc />
        public override decimal PesoLiquido => decimal.Zero;

        /// <inheritdoc />
        public override decimal PesoBruto => decimal.Zero;

        /// <inheritdoc />
        public override bool Pesavel => false;

        /// <inheritdoc />
        public override MarcaDto Marca => new MarcaDtoNull();

        /// <inheritdoc />
        public override string CodigoFabricante => string.Empty;

        /// <inheritdoc />
        public override LinhaDto Linha => new LinhaDtoNull();

        /// <inheritdoc />
        public override IntervaloValidadeDto IntervaloValidade => new IntervaloValidadeDtoNull();

        /// <inheritdoc />
        public override MedicamentoDto Medicamento => new MedicamentoDtoNull();

        /// <inheritdoc />
        public override IEnumerable<ComponenteDto> Componentes => new List<ComponenteDtoNull>();

        /// <inheritdoc />
        public override TipoProdutoANPDto TipoProdutoAnp => new TipoProdutoANPDtoNull();

        /// <inheritdoc />
        public override OrigemUfCombustivelDto OrigensUfCombustivel => new OrigemUfCombustivelDtoNull();

        /// <inheritdoc />
        public override decimal PercentualMisturaBiodiesel => decimal.Zero;

        /// <inheritdoc />
        public override decimal PercentualGlp => decimal.Zero;

        /// <inheritdoc />
        public override decimal PercentualGlpNacional => decimal.Zero;

        /// <inheritdoc />
        public override decimal PercentualGlpImportado => decimal.Zero;

        /// <inheritdoc />
        public override decimal PrecoUnitarioApresentacao => decimal.Zero;

        /// <inheritdoc />
        public override decimal QuantidadeUnidadeFarmacotecnica => decimal.Zero;

        /// <inheritdoc />
        public override UnidadeFarmacotecnicaDto UnidadeFarmacotecnica => new UnidadeFarmacotecnicaDtoNull();

        /// <inheritdoc />
        public override string CodigoCartaoCombustivel => string.Empty;
        }
}
