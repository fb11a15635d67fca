/*
 * Holds tax and billing settings: activity type, special regime, tax characteristics, states, CNAE
 * and reseller contact details, plus a matching null-object subclass. IMendesDto keeps settable
 * values with a few explicit defaults. IMendesDtoNull overrides each of its properties with a
 * getter that returns a constant or an empty value. KnownType lets a DataContractSerializer accept
 * the null variant in place of the base type.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	[KnownType(typeof(IMendesDtoNull))]
    public class IMendesDto
    {
        /// <summary>
        /// Unlike _cnae, the four reseller fields have no initializer, so they read null on the
        /// base type until set. The null subclass returns "" for them instead.
        /// </summary>
        private string _cnpjRevenda;
        private string _razaoSocialRevenda;
        private string _telefoneRevenda;
        private string _emailRevenda;
        /// <summary>
        /// Starts as an empty list, so enumerating a fresh instance yields nothing rather than
        /// failing.
        /// </summary>
        private IEnumerable<CnaeCaracTrib> _caracteristicasTributarias = new List<CnaeCaracTrib>();
        /// <summary>
        /// A List&lt;UFDtoNull&gt; can be stored as IEnumerable&lt;UFDto&gt; because
        /// IEnumerable&lt;T&gt; is covariant. The initial sequence is empty.
        /// </summary>
        private IEnumerable<UFDto> _ufs = new List<UFDtoNull>();
        private string _cnae = string.Empty;

        /// <summary>
        /// These auto-properties have no initializer, so each starts at its enum's zero value. The
        /// null subclass returns named members instead.
        /// </summary>
        public virtual TipoDeAtividade TipoAtividade { get; set; }
        public virtual RegimeEspecial RegimeEspecial { get; set; }
        public virtual CodigoFaixa CodigoFaixa { get; set; }
        public virtual Perfil Perfil { get; set; }
        public virtual string CnpjRevenda
        {
            get
            {
                return _cnpjRevenda;
            }
            set
            {
                _cnpjRevenda = value;
            }
        }
        public virtual string RazaoSocialRevenda
        {
            get
            {
                return _razaoSocialRevenda;
            }
            set
            {
                _razaoSocialRevenda = value;
            }
        }
        public virtual string TelefoneRevenda
        {
            get
            {
                return _telefoneRevenda;
            }
            set
            {
                _telefoneRevenda = value;
            }
        }
        public virtual string EmailRevenda
        {
            get
            {
                return _emailRevenda;
            }
            set
            {
                _emailRevenda = value;
            }
        }
        /// <summary>
        /// Both amounts start at zero on a new instance, matching what the null subclass returns.
        /// </summary>
        public virtual decimal ValorImplantacao { get; set; }
        public virtual decimal ValorMensalidade { get; set; }
        public virtual bool AssumirTributacaoParaTodosOsTiposDePessoa { get; set; }
        /// <summary>
        /// Set explicitly to NaoInformado, the same value the null subclass returns. A fresh base
        /// instance and the null object therefore agree on this property.
        /// </summary>
        public virtual CnaeCaracTrib CnaeCaracTrib { get; set; } = CnaeCaracTrib.NaoInformado;
        public virtual IEnumerable<CnaeCaracTrib> CaracteristicasTributarias
        {
            get
            {
                return _caracteristicasTributarias;
            }
            set
            {
                _caracteristicasTributarias = value;
            }
        }
        /// <summary>
        /// Defaults to NaoSubstituto, which is also the fixed value in IMendesDtoNull.
        /// </summary>
        public virtual SubstitutoDoIcms SubstitutoDoIcms { get; set; } = SubstitutoDoIcms.NaoSubstituto;
        public virtual IEnumerable<UFDto> Ufs
        {
            get
            {
                return _ufs;
            }
            set
            {
                _ufs = value;
            }
        }
        public virtual FinalidadeMercadoria FinalidadeMercadoria { get; set; }
        public virtual bool ProduzidaZonaFrancaManaus { get; set; }
        public virtual string Cnae
        {
            get
            {
                return _cnae;
            }
            set
            {
                _cnae = value;
            }
        }
        public virtual bool SanearProdutosSemCodigoBarras { get; set; }
    }

    /// <summary>
    /// Each override supplies only a getter. Assigning to a property stores into the base field or
    /// backing field through the inherited setter, but every later read here still returns the
    /// constant.
    /// </summary>
    public class IMendesDtoNull : IMendesDto
    {
        public override TipoDeAtividade TipoAtividade
        {
            get
            {
                return TipoDeAtividade.Desconhecida;
            }
        }

        public override RegimeEspecial RegimeEspecial
        {
            get
            {
                return RegimeEspecial.NaoInformado;
            }
        }

        public override CodigoFaixa CodigoFaixa
        {
            get
            {
                return CodigoFaixa.Faixa1;
            }
        }

        /// <summary>
        /// Returns Perfil.IA for any instance of this type, whatever was assigned.
        /// </summary>
        public override Perfil Perfil
        {
            get
            {
                return Perfil.IA;
            }
        }

        public override string CnpjRevenda
        {
            get
            {
                return string.Empty;
            }
        }

        public override string RazaoSocialRevenda
        {
            get
            {
                return string.Empty;
            }
        }

        public override string TelefoneRevenda
        {
            get
            {
                return string.Empty;
            }
        }

        public override string EmailRevenda
        {
            get
            {
                return string.Empty;
            }
        }

        public override decimal ValorImplantacao
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override decimal ValorMensalidade
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override bool AssumirTributacaoParaTodosOsTiposDePessoa
        {
            get
            {
                return false;
            }
        }

        public override CnaeCaracTrib CnaeCaracTrib
        {
            get
            {
                return CnaeCaracTrib.NaoInformado;
            }
        }

        public override IEnumerable<CnaeCaracTrib> CaracteristicasTributarias
        {
            get
            {
                // Returns an empty sequence on every read, so a value assigned through the base
                // setter is never seen through this getter.
                return Enumerable.Empty<CnaeCaracTrib>();
            }
        }

        public override SubstitutoDoIcms SubstitutoDoIcms
        {
            get
            {
                return SubstitutoDoIcms.NaoSubstituto;
            }
        }

        public override IEnumerable<UFDto> Ufs
        {
            get
            {
                // Enumerable.Empty<UFDtoNull>() is returned as IEnumerable<UFDto> through
                // covariance, giving callers an empty, non-null sequence.
                return Enumerable.Empty<UFDtoNull>();
            }
        }

        public override FinalidadeMercadoria FinalidadeMercadoria
        {
            get
            {
                // The fallback purpose is ProdutosDeUsoOuConsumo, and the next override fixes
                // ProduzidaZonaFrancaManaus at false.
                return FinalidadeMercadoria.ProdutosDeUsoOuConsumo;
            }
        }

        public override bool ProduzidaZonaFrancaManaus
        {
            get
            {
                return false;
            }
        }

        public override string Cnae
        {
            get
            {
                // Returns "", matching the base field's initial value, but it cannot be changed
                // through this type.
                return string.Empty;
            }
        }

        /// <summary>
        /// Always false here. On the base type the value starts false too, as an unset bool, until
        /// it is assigned.
        /// </summary>
        public override bool SanearProdutosSemCodigoBarras
        {
            get
            {
                return false;
            }
        }
    }
}
