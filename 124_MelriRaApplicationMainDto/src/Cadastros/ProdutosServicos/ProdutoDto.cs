/*
 * Carries a product's data as a DTO whose members are all virtual, so a subclass such as
 * ProdutoDtoNull can override them. Each reference-typed backing field starts as an empty string,
 * an empty array, an empty list or a Null-suffixed DTO instance, so a new object has no null
 * members until a caller assigns one. Numeric and boolean members are plain auto-properties and
 * default to zero or false. PossuiCodigosBarrasAlternativos is recomputed from
 * CodigosBarrasAlternativos on every read, and LimparCodigoBarras empties that sequence together
 * with CodigoBarras, so the flag reads false after it runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP;
using NClone.MetadataProviders;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// Registers ProdutoDtoNull with data-contract serialization so an instance of that subtype can
    /// be written or read where a ProdutoDto is declared.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(ProdutoDtoNull))]
    public class ProdutoDto
    {
        private string _codigoBarras = string.Empty;
        private string _codigoBarrasTributavel = string.Empty;
        /// <summary>
        /// Starts as a zero-length array, so callers can read Length without a null check.
        /// </summary>
        private byte[] _imagem = new byte[0];
        private MarcaDto _marca = new MarcaDtoNull();
        private string _codigoFabricante = string.Empty;
        private LinhaDto _linha = new LinhaDtoNull();
        private IntervaloValidadeDto _intervaloValidades = new IntervaloValidadeDtoNull();
        private MedicamentoDto _medicamento = new MedicamentoDtoNull();
        /// <summary>
        /// The backing list is typed over the Null subtype and fits the field only through
        /// IEnumerable covariance. Treat it as a read-only sequence: a cast to
        /// List&lt;ComponenteDto&gt; fails, and items of another ComponenteDto subtype can't be
        /// added to it.
        /// </summary>
        private IEnumerable<ComponenteDto> _componentes = new List<ComponenteDtoNull>();
        private TipoProdutoANPDto _tiposProdutoApna = new TipoProdutoANPDtoNull();
        private OrigemUfCombustivelDto _origensUfCombustivel = new OrigemUfCombustivelDtoNull();
        private string _codigoIMendes = string.Empty;
        private string _descricaoIMendes = string.Empty;
        /// <summary>
        /// Same covariance pattern as _componentes; these defaults keep
        /// PossuiCodigosBarrasAlternativos from throwing on a new object.
        /// </summary>
        private IEnumerable<CodigoBarraAlternativoDto> _codigosBarrasAlternativos = new List<CodigoBarraAlternativoDtoNull>();
        private IEnumerable<FatorConversaoSaidaDto> _fatoresConversaoSaida = new List<FatorConversaoSaidaDtoNull>();
        private string _informacaoNutricionalReferencia = string.Empty;
        private string _informacaoExtraReferencia = string.Empty;
        private InformacaoNutricionalDto _informacaoNutricional = new InformacaoNutricionalDtoNull();
        private InformacaoExtraDto _informacaoExtra = new InformacaoExtraDtoNull();
        private UnidadeFarmacotecnicaDto _unidadeFarmacotecnica = new UnidadeFarmacotecnicaDtoNull();
        private string _codigoCartaoCombustivel = string.Empty;

        public virtual string CodigoBarras
        {
            get { return _codigoBarras; }
            set { _codigoBarras = value; }
        }

        public virtual string CodigoBarrasTributavel
        {
            get { return _codigoBarrasTributavel; }
            set { _codigoBarrasTributavel = value; }
        }

        public virtual byte[] Imagem
        {
            get { return _imagem; }
            set { _imagem = value; }
        }

        public virtual decimal PesoLiquido { get; set; }

        public virtual decimal PesoBruto { get; set; }

        public virtual bool Pesavel { get; set; }

        public virtual MarcaDto Marca
        {
            get { return _marca; }
            set { _marca = value; }
        }

        public virtual string CodigoFabricante
        {
            get { return _codigoFabricante; }
            set { _codigoFabricante = value; }
        }

        public virtual LinhaDto Linha
        {
            get { return _linha; }
            set { _linha = value; }
        }

        public virtual IntervaloValidadeDto IntervaloValidade
        {
            get { return _intervaloValidades; }
            set { _intervaloValidades = value; }
        }

        public virtual MedicamentoDto Medicamento
        {
            get { return _medicamento; }
            set { _medicamento = value; }
        }

        /// <summary>
        /// Gives Componentes NClone's Copy behavior, so a clone shares the same sequence reference
        /// with the source instead of replicating its items.
        /// </summary>
        [CustomReplicationBehavior(ReplicationBehavior.Copy)]
        public virtual IEnumerable<ComponenteDto> Componentes
        {
            get { return _componentes; }
            set { _componentes = value; }
        }

        public virtual TipoProdutoANPDto TipoProdutoAnp
        {
            get { return _tiposProdutoApna; }
            set { _tiposProdutoApna = value; }
        }

        public virtual decimal PercentualMisturaBiodiesel { get; set; }

        public virtual OrigemUfCombustivelDto OrigensUfCombustivel
        {
            get { return _origensUfCombustivel; }
            set { _origensUfCombustivel = value; }
        }

        public virtual decimal PercentualGlp { get; set; }

        public virtual decimal PercentualGlpNacional { get; set; }

        public virtual decimal PercentualGlpImportado { get; set; }
        
        public virtual string CodigoIMendes
        {
            get { return _codigoIMendes; }
            set { _codigoIMendes = value; }
        }
        
        public virtual string DescricaoIMendes
        {
            get { return _descricaoIMendes; }
            set { _descricaoIMendes = value; }
        }

        public virtual bool Refeicao { get; set; }

        public virtual bool InativarSaneamento { get; set; }

        public virtual bool InativarSaneamentoAutomatizado { get; set; }

        public virtual bool CodigoBarrasArtificial { get; set; }

        public virtual IEnumerable<CodigoBarraAlternativoDto> CodigosBarrasAlternativos
        {
            get { return _codigosBarrasAlternativos; }
            set { _codigosBarrasAlternativos = value; }
        }

        public virtual IEnumerable<FatorConversaoSaidaDto> FatoresConversaoSaida
        {
            get { return _fatoresConversaoSaida; }
            set { _fatoresConversaoSaida = value; }
        }

        /// <summary>
        /// Runs Any() on each read, with no cached result. If a caller has set
        /// CodigosBarrasAlternativos to null, reading this throws. It returns false for the default
        /// list and after LimparCodigoBarras.
        /// </summary>
        public virtual bool PossuiCodigosBarrasAlternativos
        {
            get { return CodigosBarrasAlternativos.Any(); }
        }
        
        public virtual string InformacaoNutricionalReferencia
        {
            get { return _informacaoNutricionalReferencia; }
            set { _informacaoNutricionalReferencia = value; }
        }

        public virtual string InformacaoExtraReferencia
        {
            get { return _informacaoExtraReferencia; }
            set { _informacaoExtraReferencia = value; }
        }

        public virtual InformacaoNutricionalDto InformacaoNutricional
        {
            get { return _informacaoNutricional; }
            set { _informacaoNutricional = value; }
        }

        public virtual InformacaoExtraDto InformacaoExtra
        {
            get { return _informacaoExtra; }
            set { _informacaoExtra = value; }
        }
        
        public virtual decimal PrecoUnitarioApresentacao { get; set; }

        public virtual decimal QuantidadeUnidadeFarmacotecnica { get; set; }
        
        public virtual UnidadeFarmacotecnicaDto UnidadeFarmacotecnica
        {
            get { return _unidadeFarmacotecnica; }
            set { _unidadeFarmacotecnica = value; }
        }

        /// <summary>
        /// Clears the main barcode and the alternative barcodes through their virtual setters, so
        /// subclass overrides still take effect. It leaves CodigoBarrasTributavel and the
        /// CodigoBarrasArtificial flag unchanged.
        /// </summary>
        public void LimparCodigoBarras()
        {
            CodigoBarras = string.Empty;
            // Replaces the sequence with a new empty one instead of clearing the old list, so any
            // caller still holding the previous sequence keeps its items.
            CodigosBarrasAlternativos = Enumerable.Empty<CodigoBarraAlternativoDtoNull>();
        }

        /// <summary>
        /// Follows the same empty-string default as the other text members.
        /// </summary>
        public virtual string CodigoCartaoCombustivel
        {
            get { return _codigoCartaoCombustivel; }
            set { _codigoCartaoCombustivel = value; }
        }
    }
}
