/*
 * Holds one product-or-service registry record for the application layer, with product and service
 * details, accounting codes, units of measure, conversion factors and grouping. Each reference and
 * string property starts as an empty string or a "Null" placeholder object. Each of their setters
 * throws ArgumentNullException on null, so reads on the base class never yield null.
 * ProdutoServicoDtoNull overrides every virtual getter to return fixed empty values. It stands in
 * where a missing record would otherwise be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// KnownType lets a DataContract serializer accept a ProdutoServicoDtoNull wherever a
    /// ProdutoServicoDto is declared.
    /// </summary>
    [KnownType(typeof(ProdutoServicoDtoNull))]
    public class ProdutoServicoDto : EntityPersonalizadoBaseDto
    {
        /// <summary>
        /// Starts as a placeholder rather than null, so callers such as LimparIdentificadores can
        /// call into Produto without a null check.
        /// </summary>
        private ProdutoDto _produto = new ProdutoDtoNull();

        /// <summary>
        /// AllowNull turns off NullGuard's injected check here; the setter does its own explicit
        /// null check instead.
        /// </summary>
        [AllowNull]
        public virtual ProdutoDto Produto
        {
            get => _produto;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _produto = value;
            }
        }

        private ServicoDto _servico = new ServicoDtoNull();

        [AllowNull]
        public virtual ServicoDto Servico
        {
            get => _servico;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _servico = value;
            }
        }

        /// <summary>
        /// Computed on each read, with no backing field.
        /// </summary>
        [AllowNull]
        public bool IsServico
        {
            get
            {
                // Reads through the virtual property, so a subclass override of Servico decides
                // the value tested here.
                var servico = Servico;
                if (servico == null) return false;
                // The result comes from HelperObject.IsExactlyObject applied to ServicoDto. The
                // default value is a ServicoDtoNull, so what a fresh record reports depends on how
                // that helper treats the subclass.
                return HelperObject.IsExactlyObject<ServicoDto>(servico);
            }
        }

        private string _descricao = string.Empty;

        [AllowNull]
        public virtual string Descricao
        {
            get => _descricao;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _descricao = value;
            }
        }

        private string _caracteristica = string.Empty;

        [AllowNull]
        public virtual string Caracteristica
        {
            get => _caracteristica;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _caracteristica = value;
            }
        }

        private string _codigoInterno = string.Empty;

        [AllowNull]
        public virtual string CodigoInterno
        {
            get => _codigoInterno;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _codigoInterno = value;
            }
        }

        private string _observacao = string.Empty;

        [AllowNull]
        public virtual string Observacao
        {
            get => _observacao;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _observacao = value;
            }
        }

        /// <summary>
        /// Plain auto-properties with no guard: any int or decimal is accepted, negatives and zero
        /// included.
        /// </summary>
        public virtual int DiasPrimeiroContatoPosVenda { get; set; }

        public virtual decimal PercentualCashback { get; set; }

        /// <summary>
        /// Same pattern as the other references: a placeholder default, and a setter that rejects
        /// null.
        /// </summary>
        private IndicadorArredondamentoTruncamentoDto _indicadorArredondamentoTruncamento =
            new IndicadorArredondamentoTruncamentoDtoNull();

        [AllowNull]
        public virtual IndicadorArredondamentoTruncamentoDto IndicadorArredondamentoTruncamento
        {
            get => _indicadorArredondamentoTruncamento;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _indicadorArredondamentoTruncamento = value;
            }
        }

        private IndicadorProducaoPropriaTerceiroDto _indicadorProducaoPropriaTerceiro =
            new IndicadorProducaoPropriaTerceiroDtoNull();

        [AllowNull]
        public virtual IndicadorProducaoPropriaTerceiroDto IndicadorProducaoPropriaTerceiro
        {
            get => _indicadorProducaoPropriaTerceiro;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _indicadorProducaoPropriaTerceiro = value;
            }
        }

        private string _codigoContabil = string.Empty;

        [AllowNull]
        public virtual string CodigoContabil
        {
            get => _codigoContabil;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _codigoContabil = value;
            }
        }

        private string _codigoContabilEntrada = string.Empty;

        [AllowNull]
        public virtual string CodigoContabilEntrada
        {
            get => _codigoContabilEntrada;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _codigoContabilEntrada = value;
            }
        }

        private TipoItemDto _tipoItem = new TipoItemDtoNull();

        [AllowNull]
        public virtual TipoItemDto TipoItem
        {
            get => _tipoItem;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _tipoItem = value;
            }
        }

        private GeneroItemDto _generoItem = new GeneroItemDtoNull();

        [AllowNull]
        public virtual GeneroItemDto GeneroItem
        {
            get => _generoItem;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _generoItem = value;
            }
        }

        private UnidadeMedidaDto _unidadeMedida = new UnidadeMedidaDtoNull();

        [AllowNull]
        public virtual UnidadeMedidaDto UnidadeMedida
        {
            get => _unidadeMedida;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _unidadeMedida = value;
            }
        }

        private UnidadeMedidaDto _unidadeMedidaTributavel = new UnidadeMedidaDtoNull();

        [AllowNull]
        public virtual UnidadeMedidaDto UnidadeMedidaTributavel
        {
            get => _unidadeMedidaTributavel;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _unidadeMedidaTributavel = value;
            }
        }

        /// <summary>
        /// An empty List of the placeholder type can be stored as IEnumerable of the base type
        /// because IEnumerable is covariant, so the collection starts empty rather than null.
        /// </summary>
        private IEnumerable<FatorConversaoSaidaDto> _fatoresConversaoSaida = new List<FatorConversaoSaidaDtoNull>();

        [AllowNull]
        public virtual IEnumerable<FatorConversaoSaidaDto> FatoresConversaoSaida
        {
            get => _fatoresConversaoSaida;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _fatoresConversaoSaida = value;
            }
        }

        [AllowNull] public decimal FatorUnidadeMedidaTributavel { get; set; }

        private SubGrupoDto _subGrupo = new SubGrupoDtoNull();

        [AllowNull]
        public virtual SubGrupoDto SubGrupo
        {
            get => _subGrupo;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _subGrupo = value;
            }
        }

        private string _subGrupoReferencia = string.Empty;

        [AllowNull]
        public virtual string SubGrupoReferencia
        {
            get => _subGrupoReferencia;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _subGrupoReferencia = value;
            }
        }

        /// <summary>
        /// Defaults to TipoProdutoServico.Codigo unless it is set.
        /// </summary>
        public virtual TipoProdutoServico Tipo { get; set; } = TipoProdutoServico.Codigo;

        private string _link = string.Empty;

        [AllowNull]
        public virtual string Link
        {
            get => _link;
            set
            {
                if (value == null) throw new ArgumentNullException();
                _link = value;
            }
        }

        /// <summary>
        /// Looks up the description of Tipo through HelperEnum.RetornarDescricao. If that returns
        /// null, reading the property throws InvalidOperationException rather than yielding null.
        /// </summary>
        [AllowNull] public virtual string TipoText => HelperEnum.RetornarDescricao(Tipo) ?? throw new InvalidOperationException();

        /// <summary>
        /// Blanks the record's identity fields in place: Id and the internal code become empty, and
        /// barcode clearing is delegated to the current Produto object.
        /// </summary>
        public void LimparIdentificadores()
        {
            // Id's setter lives in the base class, so whatever that setter enforces applies here.
            Id = string.Empty;
            CodigoInterno = string.Empty;
            // Runs on whatever Produto holds, including a ProdutoDtoNull placeholder when no
            // product was set.
            Produto.LimparCodigoBarras();
        }

        /// <summary>
        /// Joins the internal code and the description with a hyphen. For example, CodigoInterno
        /// "A10" with Descricao "Caneta" gives "A10-Caneta", and with both empty the result is "-".
        /// </summary>
        public override string ToText => $"{CodigoInterno}-{Descricao}";
    }

    /// <summary>
    /// Each override replaces only the getter; the setters are still inherited. Values assigned to
    /// an instance of this class are stored in the base fields, but every read keeps returning the
    /// fixed empty value.
    /// </summary>
    public class ProdutoServicoDtoNull : ProdutoServicoDto
    {
        public override string SubGrupoReferencia => string.Empty;

        /// <summary>
        /// This override and the other reference-returning ones build a new placeholder on every
        /// read, so two reads never return the same instance.
        /// </summary>
        public override UnidadeMedidaDto UnidadeMedidaTributavel => new UnidadeMedidaDtoNull();

        public override TipoProdutoServico Tipo => TipoProdutoServico.Codigo;

        public override string Link => string.Empty;

        /// <summary>
        /// Returns an empty string directly rather than calling the enum description lookup that
        /// the base TipoText uses.
        /// </summary>
        public override string TipoText => string.Empty;
        /// <summary>
        /// Overrides the base "-" result that empty fields would otherwise produce.
        /// </summary>
        public override string ToText => string.Empty;

        /// <summary>
        /// Personalizado, Id, DataInclusao, Versao and Ativo come from the base class, so those
        /// members must be virtual there for these overrides to compile.
        /// </summary>
        public override PersonalizadoDto Personalizado => new PersonalizadoDtoNull();

        public override string CodigoContabilEntrada => string.Empty;

        public override string Id => string.Empty;
        /// <summary>
        /// Uses the smallest values of their types as empty markers: DateTime.MinValue,
        /// TimeSpan.Zero and false.
        /// </summary>
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        public override ProdutoDto Produto => new ProdutoDtoNull();
        /// <summary>
        /// IsServico is not overridden, so on this class it tests this freshly built
        /// ServicoDtoNull.
        /// </summary>
        public override ServicoDto Servico => new ServicoDtoNull();
        public override string Descricao => string.Empty;
        public override string Caracteristica => string.Empty;
        public override string CodigoInterno => string.Empty;
        public override string Observacao => string.Empty;
        public override int DiasPrimeiroContatoPosVenda => 0;
        public override decimal PercentualCashback => decimal.Zero;
        public override IndicadorArredondamentoTruncamentoDto IndicadorArredondamentoTruncamento => new IndicadorArredondamentoTruncamentoDtoNull();
        public override IndicadorProducaoPropriaTerceiroDto IndicadorProducaoPropriaTerceiro => new IndicadorProducaoPropriaTerceiroDtoNull();
        /// <summary>
        /// Each read yields a new empty list, so anything added to one result is lost on the next
        /// read.
        /// </summary>
        public override IEnumerable<FatorConversaoSaidaDto> FatoresConversaoSaida => new List<FatorConversaoSaidaDtoNull>();
        public override string CodigoContabil => string.Empty;
        /// <summary>
        /// Fully qualified with global:: to pin the TiposItem namespace's TipoItemDtoNull.
        /// </summary>
        public override TipoItemDto TipoItem => new global::MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem.TipoItemDtoNull();
        public override GeneroItemDto GeneroItem => new GeneroItemDtoNull();
        public override UnidadeMedidaDto UnidadeMedida => new UnidadeMedidaDtoNull();
        public override SubGrupoDto SubGrupo => new SubGrupoDtoNull();
    }
}
