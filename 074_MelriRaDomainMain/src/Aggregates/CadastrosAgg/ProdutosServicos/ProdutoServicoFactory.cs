/*
 * Collects the attributes of one product or service through chainable setter calls, then builds in
 * Criar one concrete ProdutoServico subtype chosen by the stored TipoProdutoServico. Each setter
 * writes a private field and returns the same factory, so setters can be chained in any order and
 * the last value written wins; the two component methods append instead of replacing. Some setters
 * turn an integer code or a string into a richer value when they run, through value-object
 * services, nested factories or ObjectId parsing. Criar must be called last: it passes the chosen
 * constructor only the fields that subtype takes, plus the inherited Ativo, Versao and Id.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Mvvm.CadastrosDto.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Infrastructure.Crosscutting.AutoMapper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.DsCBAnvisa;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposMedicamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposUsoProlongado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesFarmacotecnica;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesMedidaMedicamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    /// <summary>
    /// A mutable builder whose fields describe one item at a time. Nothing is reset after Criar, so
    /// calling Criar again, or reusing the instance for another item, carries over every field
    /// already set and every component already added.
    /// </summary>
    public class ProdutoServicoFactory : FactoryEntityBase<ProdutoServicoFactory>
    {
        /// <summary>
        /// These plain values are passed to most of the subtypes built in Criar. None is validated
        /// here, and a field that is never set keeps its type's default: null for strings and
        /// references, zero for numbers, false for bools.
        /// </summary>
        private string _descricao;
        private string _caracteristica;
        private string _codigoInterno;
        private string _observacao;
        private int _diasPrimeiroContatoPosVenda;
        private decimal _percentualCashback;
        private IndicadorArredondamentoTruncamento _indicadorArredondamentoTruncamento;
        private IndicadorProducaoPropriaTerceiro _indicadorProducaoPropriaTerceiro;
        private string _codigoContabil;
        private TipoItem _tipoItem;
        private GeneroItem _generoItem;
        private string _codigoBarras;
        private string _codigoBarrasTributavel;
        /// <summary>
        /// _imagem goes to the product subtypes, while _imagemServico is passed only to Servico.
        /// Filling the one the chosen branch does not read leaves the built object without that
        /// image.
        /// </summary>
        private byte[] _imagem;
        private byte[] _imagemServico;
        private decimal _pesoLiquido;
        private decimal _pesoBruto;
        private bool _pesavel;
        private IntervaloValidade _intervaloValidade;
        /// <summary>
        /// Holds the object resolved from an integer when SetarCodigoAtividade runs, not the raw
        /// code. Only the Servico branch of Criar reads it.
        /// </summary>
        private CodigoAtividade _codigoAtividade;
        /// <summary>
        /// _codigoAbcFarma, _codigoGuiaDaFarmacia, _registroMinisterioSaude and _formula are read
        /// only by the Medicamento branch of Criar.
        /// </summary>
        private string _codigoAbcFarma;
        private string _codigoGuiaDaFarmacia;
        private string _registroMinisterioSaude;
        private string _formula;
        /// <summary>
        /// Both values here reach every product subtype. Servico is the only branch that leaves
        /// them out.
        /// </summary>
        private decimal _precoUnitarioApresentacao;
        private decimal _quantidadeUnidadeFarmacotecnica;
        /// <summary>
        /// Apart from _unidadeFarmacotecnica, which every product subtype also receives, the fields
        /// from here through _principioAtivo are passed only to the Medicamento constructor.
        /// </summary>
        private TipoMedicamento _tipoMedicamento;
        private ClasseTerapeutica _classeTerapeutica;
        private UnidadeMedidaMedicamento _unidadeMedidaMedicamento;
        private UsoProlongado _usoProlongado;
        private UnidadeFarmacotecnica _unidadeFarmacotecnica;
        private string _laboratorio;
        private string _principioAtivo;
        /// <summary>
        /// The three gas percentages are read only by the GLP branch. Each is stored as given, with
        /// no link to the others.
        /// </summary>
        private decimal _percentualGasNatural;
        private decimal _percentualGasNaturalNacional;
        private decimal _percentualGasNaturalImportado;
        /// <summary>
        /// _tipoProdutoAnp reaches Combustivel and DerivadoPetroleo but not GLP, while
        /// _percentualMisturaBiodiesel reaches all three.
        /// </summary>
        private TipoProdutoANP _tipoProdutoAnp;
        private decimal _percentualMisturaBiodiesel;
        /// <summary>
        /// This is the only collection created up front and it is readonly, so it is never null. It
        /// grows through AdicionarComponente and AdicionarComponentes, is never cleared, and Criar
        /// filters it by element type in the Composicao and Decomposicao branches.
        /// </summary>
        private readonly List<ComponenteBase> _componentes;
        private UnidadeMedida _unidadeMedida;
        /// <summary>
        /// Set from a string by ObjectId.TryParse. A string that does not parse leaves the default
        /// ObjectId here.
        /// </summary>
        private ObjectId _subGrupoReferencia;
        private Marca _marca;
        private string _codigoFabricante;
        private Linha _linha;
        /// <summary>
        /// _setor, _cnae, _cfps, _cbo, _codigoMunicipalServico, _servicoPrestadoEmViaPublica,
        /// _indicadorOperacaoIbsCbs, _anexoSimplesNacional and _desdobroNacionalCodigoAtividade are
        /// passed only when Criar builds a Servico.
        /// </summary>
        private Setor _setor;
        /// <summary>
        /// Selects the subtype Criar builds. If SetarTipoProdutoServico is never called, the field
        /// keeps the default value of its type, and the branch taken depends on which case, if any,
        /// that value matches.
        /// </summary>
        private TipoProdutoServico _tipoProdutoServico;
        private AnexoSimplesNacional _anexoSimplesNacional;
        /// <summary>
        /// Held by reference and replaced, not merged, by AdicionarCamposPersonalizado. It is
        /// passed to every subtype, Servico included.
        /// </summary>
        private IEnumerable<ICampoPersonalizado> _camposPersonalizados;
        /// <summary>
        /// _denominacaoComumBrasileiraAnvisa, _precoMaximoConsumidor and _motivoIsencaoAnvisa are
        /// read only by the Medicamento branch.
        /// </summary>
        private DCBAnvisa _denominacaoComumBrasileiraAnvisa;
        private string _codigoContabilEntrada;
        private decimal _precoMaximoConsumidor;
        /// <summary>
        /// The tax unit is independent of _unidadeMedida. If it is left unset, Criar passes null
        /// rather than falling back to the main unit.
        /// </summary>
        private UnidadeMedida _unidadeMedidaTributavel;
        private decimal _fatorUnidadeMedidaTributavel;
        private Cnae _cnae;
        private IndicadorOperacaoIbsCbs _indicadorOperacaoIbsCbs;
        private Cfps _cfps;
        private string _cbo;
        private string _codigoMunicipalServico;
        private bool _servicoPrestadoEmViaPublica;
        private string _motivoIsencaoAnvisa;
        /// <summary>
        /// The fields from _codigoIMendes through _codigoBarrasArtificial reach every product
        /// subtype but are not passed to Servico.
        /// </summary>
        private string _codigoIMendes;
        private string _descricaoIMendes;
        private bool _refeicao;
        private bool _inativarSaneamento;
        private bool _inativarSaneamentoAutomatizado;
        private bool _codigoBarrasArtificial;
        /// <summary>
        /// These start null and are replaced whole, never appended to, by their Adicionar methods.
        /// If those methods are never called, or are called only with empty input, Criar passes
        /// null.
        /// </summary>
        private List<CodigoBarraAlternativo> _codigosBarrasAlternativos;
        private List<ItemFatorConversaoSaida> _fatoresConversaoSaida;
        private ObjectId _informacaoNutricionalReferencia;
        private ObjectId _informacaoExtraReferencia;
        private string _link;
        /// <summary>
        /// Read only by the Medicamento branch.
        /// </summary>
        private decimal _precoUnitarioApresentacaoReferenciaBolsaFamilia;
        /// <summary>
        /// Read by the Combustivel, GLP and DerivadoPetroleo branches.
        /// </summary>
        private OrigemUfCombustivel _origemUfCombustivel;
        private string _desdobroNacionalCodigoAtividade;
        /// <summary>
        /// Passed to the Combustivel, GLP and DerivadoPetroleo constructors and to no other branch.
        /// </summary>
        private string _codigoCartaoCombustivel;
        /// <summary>
        /// Only _componentes gets an instance here. Every other field starts at its default, so
        /// Criar can run even when no setter was called.
        /// </summary>
        public ProdutoServicoFactory()
        {
            _componentes = new List<ComponenteBase>();
        }

        /// <summary>
        /// Every public method is virtual and marked NoInlining, so the JIT keeps each one as a
        /// separate call and a subclass can override any step. Each setter below stores its
        /// argument and returns this so that calls can be chained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarDescricao(string descricao)
        {
            // Stored as given, null included, and passed to every subtype.
            _descricao = descricao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCaracteristica(string caracteristica)
        {
            _caracteristica = caracteristica;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoInterno(string codigoInterno)
        {
            // No format or duplicate check happens here. The value reaches every subtype
            // unchanged.
            _codigoInterno = codigoInterno;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarDiasPrimeiroContatoPosVenda(int diasPrimeiroContatoPosVenda)
        {
            // Any int, zero and negative values included, is stored unchanged.
            _diasPrimeiroContatoPosVenda = diasPrimeiroContatoPosVenda;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPercentualCashback(decimal percentualCashback)
        {
            // Stored as given, with no clamping. For example, SetarPercentualCashback(150m) keeps
            // 150 and passes it to the built object.
            _percentualCashback = percentualCashback;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarIndicadorArredondamentoTruncamento(
            IndicadorArredondamentoTruncamento iat)
        {
            // The parameter name iat is kept as is. The value is stored without conversion and
            // reaches every subtype.
            _indicadorArredondamentoTruncamento = iat;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarIndicadorProducaoPropriaTerceiro(
            IndicadorProducaoPropriaTerceiro ippt)
        {
            _indicadorProducaoPropriaTerceiro = ippt;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoContabil(string codigoContabil)
        {
            _codigoContabil = codigoContabil;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoContabilEntrada(string codigoContabilEntrada)
        {
            // _codigoContabil and _codigoContabilEntrada are separate fields and both reach every
            // subtype. Setting one does not fill the other.
            _codigoContabilEntrada = codigoContabilEntrada;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarTipoItem(int codigoTipoItem)
        {
            // Resolves the integer through TipoItemValueObjectService.ObterPorCodigo when the
            // setter runs and stores the resolved object, not the code. The explicit cast throws
            // InvalidCastException if the service returns an object of a different type.
            _tipoItem = (TipoItem) TipoItemValueObjectService.ObterPorCodigo(codigoTipoItem);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarGeneroItem(GeneroItem generoItem)
        {
            _generoItem = generoItem;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoBarras(string codigoBarras)
        {
            // Barcodes reach every product subtype, but Criar does not pass them to Servico.
            _codigoBarras = codigoBarras;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoBarrasTributavel(string codigoBarrasTributavel)
        {
            _codigoBarrasTributavel = codigoBarrasTributavel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarImagem(byte[] imagem)
        {
            // Assigning the array stores the caller's reference, so changes the caller makes to
            // that array before Criar are visible in the built object.
            _imagem = imagem;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarImagemServico(byte[] imagem)
        {
            // Feeds only the Servico branch. Product subtypes receive _imagem instead.
            _imagemServico = imagem;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPesoLiquido(decimal pesoLiquido)
        {
            // Net and gross weight are stored independently. Nothing here checks one against the
            // other.
            _pesoLiquido = pesoLiquido;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPesoBruto(decimal pesoBruto)
        {
            _pesoBruto = pesoBruto;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPesavel(bool pesavel)
        {
            _pesavel = pesavel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarIntervaloValidade(IntervaloValidade intervaloValidade)
        {
            // Stored by reference and passed to every product subtype, but not to Servico.
            _intervaloValidade = intervaloValidade;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoAtividade(int codigoAtividade)
        {
            // Resolved through CodigoAtividadeValueObjectService in the same way as SetarTipoItem,
            // with the same cast behaviour. Only Servico reads the result.
            _codigoAtividade = (CodigoAtividade) CodigoAtividadeValueObjectService.ObterPorCodigo(codigoAtividade);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoAbcFarma(string codigoAbcFarma)
        {
            // Read only by the Medicamento branch of Criar.
            _codigoAbcFarma = codigoAbcFarma;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoGuiaDaFarmacia(string codigoGuiaDaFarmacia)
        {
            _codigoGuiaDaFarmacia = codigoGuiaDaFarmacia;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarRegistroMinisterioSaude(string registroMinisterioSaude)
        {
            _registroMinisterioSaude = registroMinisterioSaude;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarFormula(string formula)
        {
            _formula = formula;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPrecoUnitarioApresentacao(decimal precoUnitarioApresentacao)
        {
            // Despite the medicine-related name, this value reaches every product subtype, not
            // only Medicamento.
            _precoUnitarioApresentacao = precoUnitarioApresentacao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarQuantidadeUnidadeFarmacotecnica(decimal quantidadeUnidadeFarmacotecnica
        )
        {
            // Like the unit price above, it goes to all product subtypes and is left out only for
            // Servico.
            _quantidadeUnidadeFarmacotecnica = quantidadeUnidadeFarmacotecnica;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarTipoMedicamento(int codigoTipoMedicamento)
        {
            // Builds the value with a TipoMedicamentoFactory obtained from FluentFactory.Init and
            // casts the result of its Criar. The nested factory runs when this setter is called,
            // not during the outer Criar, and the cast throws if that factory returns another
            // type.
            _tipoMedicamento =
                (TipoMedicamento)
                (FluentFactory<TipoMedicamentoFactory>.Init().Criar(codigoTipoMedicamento));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarClasseTerapeutica(int codigoClasseTerapeutica)
        {
            // Same nested-factory pattern as SetarTipoMedicamento, using ClasseTerapeuticaFactory.
            // The result is read only by Medicamento.
            _classeTerapeutica =
                (ClasseTerapeutica)
                (FluentFactory<ClasseTerapeuticaFactory>.Init().Criar(codigoClasseTerapeutica));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarUnidadeMedidaMedicamento(int codigoUnidadeMedidaMedicamento)
        {
            // Same nested-factory pattern, using UnidadeMedidaMedicamentoFactory. The result
            // reaches only the Medicamento constructor.
            _unidadeMedidaMedicamento =
                (UnidadeMedidaMedicamento)
                (FluentFactory<UnidadeMedidaMedicamentoFactory>.Init().Criar(codigoUnidadeMedidaMedicamento));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarUsoProlongado(int codigoUsoProlongado)
        {
            // Same nested-factory pattern, using UsoProlongadoFactory. The result is used only by
            // the Medicamento branch.
            _usoProlongado =
                (UsoProlongado) (FluentFactory<UsoProlongadoFactory>.Init().Criar(codigoUsoProlongado));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarUnidadeFarmacotecnica(int codigoUnidadeFarmacotecnica)
        {
            // Same nested-factory pattern, but unlike the other medicine values, the result is
            // passed to Medicamento and to every other product subtype except Servico.
            _unidadeFarmacotecnica =
                (UnidadeFarmacotecnica)
                (FluentFactory<UnidadeFarmacotecnicaFactory>.Init().Criar(codigoUnidadeFarmacotecnica));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarLaboratorio(string laboratorio)
        {
            // Laboratory and active ingredient are both passed only to the Medicamento
            // constructor.
            _laboratorio = laboratorio;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPrincipioAtivo(string principioAtivo)
        {
            _principioAtivo = principioAtivo;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPercentualGasNatural(decimal percentualGasNatural)
        {
            // Read only by the GLP branch, together with the national and imported percentages
            // below.
            _percentualGasNatural = percentualGasNatural;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPercentualGasNaturalNacional(decimal percentualGasNaturalNacional)
        {
            _percentualGasNaturalNacional = percentualGasNaturalNacional;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPercentualGasNaturalImportado(decimal percentualGasNaturalImportado)
        {
            _percentualGasNaturalImportado = percentualGasNaturalImportado;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarTipoProdutoAnp(int codigoTipoProdutoAnp)
        {
            // Resolves the code through TipoProdutoANPValueObjectService, like SetarTipoItem. Only
            // the Combustivel and DerivadoPetroleo branches read it; GLP ignores it.
            _tipoProdutoAnp =
                (TipoProdutoANP)
                (TipoProdutoANPValueObjectService.ObterPorCodigo(codigoTipoProdutoAnp));
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPercentualMisturaBiodiesel(decimal percentualMisturaBiodiesel)
        {
            _percentualMisturaBiodiesel = percentualMisturaBiodiesel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory AdicionarComponente(Componente composicaoItem)
        {
            // A null component is ignored and the chain continues. Anything else is appended, so
            // adding the same component twice keeps two entries.
            if (composicaoItem == null)
                return this;

            // The parameter is typed Componente, so this path adds only that kind.
            // AdicionarComponentes accepts the wider ComponenteBase.
            _componentes.Add(composicaoItem);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory AdicionarComponentes(IEnumerable<ComponenteBase> composicaoItens)
        {
            // Accepts any ComponenteBase, unlike AdicionarComponente. The input goes through
            // ToListEmptyWhenNull before the emptiness check.
            var componentes = composicaoItens.ToListEmptyWhenNull();
            if (!componentes.Any())
                return this;

            // Appends rather than replaces. Two calls with two items each leave four entries, and
            // an empty input returns early without touching the list.
            _componentes.AddRange(componentes);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            // Used by every subtype, Servico included. Leaving it unset passes null.
            _unidadeMedida = unidadeMedida;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarUnidadeMedidaTributavel(UnidadeMedida unidadeMedidaTributavel)
        {
            _unidadeMedidaTributavel = unidadeMedidaTributavel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarFatorUnidadeMedidaTributavel(decimal fatorUnidadeMedidaTributavel)
        {
            // Stored as given. Zero is accepted and is also what Criar passes if this setter is
            // never called.
            _fatorUnidadeMedidaTributavel = fatorUnidadeMedidaTributavel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarSubGrupoReferencia(string subGrupoReferencia)
        {
            // TryParse writes straight into the field and its bool result is discarded. A null or
            // malformed string therefore stores the default ObjectId instead of throwing, and it
            // also overwrites any valid id set by an earlier call. A 24-character hexadecimal
            // string parses; a shorter one does not.
            ObjectId.TryParse(subGrupoReferencia, out _subGrupoReferencia);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarMarca(Marca marca)
        {
            _marca = marca;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoFabricante(string codigoFabricante)
        {
            _codigoFabricante = codigoFabricante;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarLinha(Linha linha)
        {
            _linha = linha;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarSetor(Setor setor)
        {
            // Read only by the Servico branch of Criar.
            _setor = setor;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarTipoProdutoServico(TipoProdutoServico tipoProdutoServico)
        {
            // This is the one value that decides which branch Criar takes, and with it which of
            // the other fields are used at all.
            _tipoProdutoServico = tipoProdutoServico;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory AdicionarCamposPersonalizado(
            IEnumerable<ICampoPersonalizado> camposPersonalizados)
        {
            // Despite the Adicionar name, this replaces the stored sequence with the argument
            // itself, with no copy or null check. A second call discards the first, and a lazy
            // sequence is not enumerated here.
            _camposPersonalizados = camposPersonalizados;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarDenominacaoComumBrasileiraAnvisa(
            DCBAnvisa denominacaoComumBrasileiraAnvisa)
        {
            // Passed only to the Medicamento constructor.
            _denominacaoComumBrasileiraAnvisa = denominacaoComumBrasileiraAnvisa;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPrecoMaximoConsumidor(decimal precoMaximoConsumidor)
        {
            // Stored as given and read only by the Medicamento branch.
            _precoMaximoConsumidor = precoMaximoConsumidor;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCnae(Cnae cnae)
        {
            // CNAE, Simples Nacional annex, IBS/CBS indicator and CFPS are each passed only to
            // Servico.
            _cnae = cnae;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarAnexoSimplesNacional(AnexoSimplesNacional anexoSimplesNacional)
        {
            _anexoSimplesNacional = anexoSimplesNacional;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarIndicadorOperacaoIbsCbs(
            IndicadorOperacaoIbsCbs indicadorOperacaoIbsCbs)
        {
            _indicadorOperacaoIbsCbs = indicadorOperacaoIbsCbs;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCfps(Cfps cfps)
        {
            _cfps = cfps;
            return this;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCbo(string cbo)
        {
            // The CBO, municipal service code and public-road flag below are used only in the
            // Servico branch.
            _cbo = cbo;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoMunicipalServico(string codigoMunicipalServico)
        {
            _codigoMunicipalServico = codigoMunicipalServico;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarServicoPrestadoEmViaPublica(bool servicoPrestadoEmViaPublica)
        {
            _servicoPrestadoEmViaPublica = servicoPrestadoEmViaPublica;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarMotivoIsencaoAnvisa(string motivoIsencaoAnvisa)
        {
            // Read only by the Medicamento branch.
            _motivoIsencaoAnvisa = motivoIsencaoAnvisa;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoIMendes(string codigoIMendes)
        {
            // The two IMendes values reach every product subtype but not Servico.
            _codigoIMendes = codigoIMendes;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarDescricaoIMendes(string descricaoIMendes)
        {
            _descricaoIMendes = descricaoIMendes;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarRefeicao(bool refeicao)
        {
            _refeicao = refeicao;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarInativarSaneamento(bool inativarSaneamento)
        {
            // The two saneamento flags are independent. Setting one does not change the other, and
            // both default to false.
            _inativarSaneamento = inativarSaneamento;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarInativarSaneamentoAutomatizado(bool inativarSaneamentoAutomatizado)
        {
            _inativarSaneamentoAutomatizado = inativarSaneamentoAutomatizado;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoBarrasArtificial(bool codigoBarrasArtificial)
        {
            // Stored as given. Nothing here generates or checks a barcode.
            _codigoBarrasArtificial = codigoBarrasArtificial;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory AdicionarCodigosBarrasAlternativos(
            IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos)
        {
            // Replaces rather than appends, and an empty input returns before the field changes.
            // For example, a first call with two codes followed by an empty call keeps the two,
            // while a call with three codes leaves three, not five.
            var codigosBarrasAlternativosAdicionar = codigosBarrasAlternativos.ToListEmptyWhenNull();
            if (!codigosBarrasAlternativosAdicionar.Any())
                return this;

            // Copies the items into a new list held by the factory, so later changes to the
            // caller's collection do not affect the stored list.
            _codigosBarrasAlternativos = new List<CodigoBarraAlternativo>(codigosBarrasAlternativosAdicionar);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory AdicionarFatoresConversaoSaida(
            IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida)
        {
            // Same replace-or-keep rule as the alternative barcodes: empty input keeps the
            // previous list, which is null if no earlier call supplied items.
            var fatoresConversaoAdicionar = fatoresConversaoSaida.ToListEmptyWhenNull();
            if (!fatoresConversaoAdicionar.Any())
                return this;

            // A fresh list is created on each call that has items, so the previous list is
            // discarded, not extended.
            _fatoresConversaoSaida = new List<ItemFatorConversaoSaida>(fatoresConversaoAdicionar);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarInformacaoNutricionalReferencia(string informacaoNutricionalReferencia
        )
        {
            // Same TryParse pattern as SetarSubGrupoReferencia. A malformed id quietly becomes the
            // default ObjectId.
            ObjectId.TryParse(informacaoNutricionalReferencia, out _informacaoNutricionalReferencia);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarInformacaoExtraReferencia(string informacaoExtraReferencia)
        {
            // Same parse rule again. Each call overwrites the field whether or not parsing
            // succeeds.
            ObjectId.TryParse(informacaoExtraReferencia, out _informacaoExtraReferencia);
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarLink(string link)
        {
            // Stored without validation and passed to every subtype, Servico included.
            _link = link;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarPrecoUnitarioApresentacaoReferenciaBolsaFamilia(
            decimal precoUnitarioApresentacaoReferenciaBolsaFamilia)
        {
            // Read only by the Medicamento branch.
            _precoUnitarioApresentacaoReferenciaBolsaFamilia = precoUnitarioApresentacaoReferenciaBolsaFamilia;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarOrigemUfCombustivel(OrigemUfCombustivel origemUfCombustivel)
        {
            // Passed to Combustivel, GLP and DerivadoPetroleo.
            _origemUfCombustivel = origemUfCombustivel;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarDesdobroNacionalCodigoAtividade(string desdobroNacionalCodigoAtividade
        )
        {
            // Used only when Criar builds a Servico.
            _desdobroNacionalCodigoAtividade = desdobroNacionalCodigoAtividade;
            return this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoFactory SetarCodigoCartaoCombustivel(string codigoCartaoCombustivel)
        {
            // Passed to the Combustivel, GLP and DerivadoPetroleo constructors.
            _codigoCartaoCombustivel = codigoCartaoCombustivel;
            return this;
        }

        /// <summary>
        /// Builds a new object from the current field values on each call, passing positional
        /// arguments in each constructor's own order. Many arguments share a type such as string,
        /// decimal or bool, so two swapped arguments still compile; any edit must keep each list
        /// aligned with its constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ProdutoServico Criar()
        {
            // Every branch returns, so each call builds exactly one object. Fields the chosen
            // branch does not pass are ignored, not rejected.
            switch (_tipoProdutoServico)
            {
                // The service branch leaves out barcodes, weights, brand, line, components,
                // _imagem and the IMendes and saneamento fields. It adds the activity code,
                // sector, CNAE, CFPS, CBO, the municipal and IBS/CBS values, and _imagemServico.
                case TipoProdutoServico.Servico:
                    return new Servicos.Servico(_codigoAtividade, _setor, _codigoInterno, _descricao,
                        _caracteristica, _codigoContabil, _codigoContabilEntrada, _generoItem,
                        _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao, _diasPrimeiroContatoPosVenda,
                        _percentualCashback, _tipoItem, _unidadeMedida, _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel, _subGrupoReferencia, _cnae, _cfps, _cbo,
                        _servicoPrestadoEmViaPublica, _link, _desdobroNacionalCodigoAtividade, _imagemServico,
                        _indicadorOperacaoIbsCbs, _codigoMunicipalServico,
                        _anexoSimplesNacional, _camposPersonalizados, Ativo, Versao, Id);
                // Medicine-specific values come first, followed by the shared product fields. It
                // also passes _codigoGuiaDaFarmacia and
                // _precoUnitarioApresentacaoReferenciaBolsaFamilia, which no other branch
                // receives.
                case TipoProdutoServico.Medicamento:
                    return new Medicamento(_motivoIsencaoAnvisa, _precoMaximoConsumidor,
                        _denominacaoComumBrasileiraAnvisa, _registroMinisterioSaude, _codigoAbcFarma,
                        _formula, _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica,
                        _tipoMedicamento, _classeTerapeutica, _unidadeMedidaMedicamento, _unidadeFarmacotecnica,
                        _usoProlongado, _laboratorio, _principioAtivo, _codigoBarras,
                        _codigoBarrasTributavel, _imagem, _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade,
                        _marca, _codigoFabricante, _linha, _codigoInterno, _descricao, _caracteristica,
                        _codigoContabil, _codigoContabilEntrada, _generoItem,
                        _indicadorArredondamentoTruncamento, _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem, _unidadeMedida,
                        _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel, _subGrupoReferencia,
                        _codigoIMendes, _descricaoIMendes, _refeicao, _codigoBarrasArtificial,
                        _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida, _informacaoNutricionalReferencia,
                        _informacaoExtraReferencia, _link, _precoUnitarioApresentacaoReferenciaBolsaFamilia,
                        _codigoGuiaDaFarmacia, _camposPersonalizados, Ativo, Versao, Id);
                case TipoProdutoServico.Composicao:
                    // OfType keeps only elements that are Componente instances and is deferred, so
                    // it reads _componentes when the sequence is enumerated. For example, a list
                    // of two Componente objects and one element of another ComponenteBase type
                    // yields the two.
                    var listaComponentes = _componentes.OfType<Componente>();
                    return new Composicao(listaComponentes, _codigoBarras, _codigoBarrasTributavel, _imagem,
                        _pesoLiquido, _pesoBruto, _pesavel,
                        _intervaloValidade, _marca, _codigoFabricante, _linha,
                        _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem, _unidadeMedida,
                        _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel, _subGrupoReferencia,
                        _codigoIMendes, _descricaoIMendes, _refeicao, _codigoBarrasArtificial,
                        _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _camposPersonalizados, Ativo, Versao, Id);
                case TipoProdutoServico.Decomposicao:
                    // Mirrors the Composicao case but keeps only ComponentePercentual elements. An
                    // item added through AdicionarComponente reaches this list only if it is also
                    // a ComponentePercentual.
                    var listaComponentesPercentuais = _componentes.OfType<ComponentePercentual>();
                    return new Decomposicao(listaComponentesPercentuais, _codigoBarras, _codigoBarrasTributavel,
                        _imagem, _pesoLiquido, _pesoBruto, _pesavel,
                        _intervaloValidade, _marca, _codigoFabricante, _linha,
                        _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem, _unidadeMedida,
                        _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel, _subGrupoReferencia,
                        _codigoIMendes, _descricaoIMendes, _refeicao, _codigoBarrasArtificial,
                        _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia,
                        _informacaoExtraReferencia, _link, _precoUnitarioApresentacao,
                        _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _camposPersonalizados, Ativo, Versao, Id);
                // Passes ANP type, biodiesel blend and origin state ahead of the shared product
                // fields, and the fuel-card code near the end.
                case TipoProdutoServico.Combustivel:
                    return new Combustivel(_tipoProdutoAnp, _percentualMisturaBiodiesel, _origemUfCombustivel,
                        _codigoBarras, _codigoBarrasTributavel, _imagem,
                        _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca, _codigoFabricante,
                        _linha,
                        _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _codigoCartaoCombustivel, _camposPersonalizados, Ativo, Versao, Id);
                // GLP takes the three gas percentages, the biodiesel blend and the fuel-card code
                // but no _tipoProdutoAnp, so a value set through SetarTipoProdutoAnp has no effect
                // on this branch.
                case TipoProdutoServico.GLP:
                    return new GLP(_percentualGasNatural, _percentualGasNaturalNacional,
                        _percentualGasNaturalImportado, _percentualMisturaBiodiesel, _origemUfCombustivel,
                        _codigoBarras, _codigoBarrasTributavel,
                        _imagem, _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca,
                        _codigoFabricante, _linha,
                        _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _codigoCartaoCombustivel, _camposPersonalizados, Ativo, Versao,
                        Id);

                // Takes the same argument list as the Combustivel branch and builds a
                // DerivadoPetroleo instead.
                case TipoProdutoServico.DerivadoPetroleo:
                    return new DerivadoPetroleo(_tipoProdutoAnp, _percentualMisturaBiodiesel, _origemUfCombustivel,
                        _codigoBarras, _codigoBarrasTributavel, _imagem,
                        _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca, _codigoFabricante,
                        _linha,
                        _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _codigoCartaoCombustivel, _camposPersonalizados, Ativo, Versao,
                        Id);
                // ProdutoProduzido, Vasilhame and the default Produto take the same shared product
                // argument list, with no type-specific values.
                case TipoProdutoServico.ProdutoProduzido:
                    return new ProdutoProduzido(_codigoBarras, _codigoBarrasTributavel,
                        _imagem, _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca, _codigoFabricante,
                        _linha, _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _camposPersonalizados, Ativo, Versao, Id);
                // Identical arguments to ProdutoProduzido; only the constructed type differs.
                case TipoProdutoServico.Vasilhame:
                    return new Vasilhame(_codigoBarras, _codigoBarrasTributavel,
                        _imagem, _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca, _codigoFabricante,
                        _linha, _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _camposPersonalizados, Ativo, Versao, Id);
                // Any TipoProdutoServico value without its own case falls back to a plain Produto
                // rather than throwing.
                default:
                    return new Produto(_codigoBarras, _codigoBarrasTributavel,
                        _imagem, _pesoLiquido, _pesoBruto, _pesavel, _intervaloValidade, _marca, _codigoFabricante,
                        _linha, _codigoInterno, _descricao, _caracteristica, _codigoContabil,
                        _codigoContabilEntrada, _generoItem, _indicadorArredondamentoTruncamento,
                        _indicadorProducaoPropriaTerceiro, _observacao,
                        _diasPrimeiroContatoPosVenda, _percentualCashback, _tipoItem,
                        _unidadeMedida, _unidadeMedidaTributavel, _fatorUnidadeMedidaTributavel,
                        _subGrupoReferencia, _codigoIMendes, _descricaoIMendes, _refeicao,
                        _codigoBarrasArtificial, _inativarSaneamento, _inativarSaneamentoAutomatizado,
                        _codigosBarrasAlternativos, _fatoresConversaoSaida,
                        _informacaoNutricionalReferencia, _informacaoExtraReferencia, _link,
                        _precoUnitarioApresentacao, _quantidadeUnidadeFarmacotecnica, _unidadeFarmacotecnica,
                        _camposPersonalizados, Ativo, Versao, Id);
            }
        }
    }
}
