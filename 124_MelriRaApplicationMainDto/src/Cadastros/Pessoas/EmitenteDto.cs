/*
 * Holds an issuer's registration and tax settings as a data-transfer object, plus a null-object
 * subtype that stands in when there is no issuer. Each reference-typed member starts at an empty
 * or null-object value, and its setter rejects null, so readers can chain into nested objects
 * without null checks. EmitenteDtoNull overrides each virtual getter with a fixed empty value.
 * IsEmitente is how callers tell a real issuer from the placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets DataContractSerializer accept an EmitenteDtoNull wherever an EmitenteDto is declared;
    /// otherwise the placeholder would be rejected as an unexpected type.
    /// </summary>
    [KnownType(typeof(EmitenteDtoNull))]
    public class EmitenteDto
    {
        /// <summary>
        /// Starts as the null-object rather than null, and the setter throws on null, so this
        /// member is never null; every reference-typed field in the class follows the same pattern.
        /// </summary>
        RamoAtividadeDto ramoAtividade = new RamoAtividadeDtoNull();

        public virtual RamoAtividadeDto RamoAtividade
        {
            get => ramoAtividade;
            set => ramoAtividade = value ?? throw new ArgumentNullException(nameof(value));
        }

        RegimeTributarioDto regimeTributario = new RegimeTributarioDtoNull();

        public virtual RegimeTributarioDto RegimeTributario
        {
            get => regimeTributario;
            set => regimeTributario = value ?? throw new ArgumentNullException(nameof(value));
        }

        string cnae = string.Empty;

        public virtual string Cnae
        {
            get => cnae;
            set => cnae = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Not virtual, so EmitenteDtoNull cannot override it: the placeholder reports DigiPafEcf
        /// by default, and a value assigned to it is read back unchanged.
        /// </summary>
        public Sistema Sistema { get; set; } = Sistema.DigiPafEcf;

        public virtual bool IsMatriz { get; set; }
        public virtual bool IsEcommerce { get; set; }
        public virtual bool NaoPresencialOutros { get; set; }
        public virtual bool IncentivadorCultural { get; set; }

        PontoDeVendaDto pontoDeVenda = new PontoDeVendaDtoNull();

        public virtual PontoDeVendaDto PontoDeVenda
        {
            get => pontoDeVenda;
            set => pontoDeVenda = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Compares the exact runtime type. It is true for EmitenteDto and for any subclass except
        /// EmitenteDtoNull, which also overrides this to false, so its own subclasses read false
        /// too.
        /// </summary>
        public virtual bool IsEmitente => GetType() != typeof(EmitenteDtoNull);

        FarmaciaDto farmacia = new FarmaciaDtoNull();

        public virtual FarmaciaDto Farmacia
        {
            get => farmacia;
            set => farmacia = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual RegimeEspecialTributacao RegimeEspecialTributacao { get; set; }

        public virtual int RegimeApuracaoTributacao { get; set; }

        /// <summary>
        /// Empty sequence by default. The setter keeps the given sequence itself, so a deferred
        /// LINQ query passed in is re-run on each enumeration.
        /// </summary>
        IEnumerable<int> modulosAdicionais = Enumerable.Empty<int>();

        public virtual IEnumerable<int> ModulosAdicionais
        {
            get => modulosAdicionais;
            set => modulosAdicionais = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual bool HabilitadoMei { get; set; }

        string autorizacaoEspecialSimplificada = string.Empty;

        public virtual string AutorizacaoEspecialSimplificada
        {
            get => autorizacaoEspecialSimplificada;
            set => autorizacaoEspecialSimplificada = value ?? throw new ArgumentNullException(nameof(value));
        }

        IMendesDto iMendes = new IMendesDtoNull();

        public virtual IMendesDto IMendes
        {
            get => iMendes;
            set => iMendes = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual LocalidadeDistrito LocalidadeDistrito { get; set; }

        /// <summary>
        /// A zero-length array rather than null, so callers can read Length without a null check;
        /// the same holds for ImagemMarcaAgua.
        /// </summary>
        byte[] imagemNfse = new byte[0];

        public virtual byte[] ImagemNfse
        {
            get => imagemNfse;
            set => imagemNfse = value ?? throw new ArgumentNullException(nameof(value));
        }

        byte[] imagemMarcaAgua = new byte[0];

        public virtual byte[] ImagemMarcaAgua
        {
            get => imagemMarcaAgua;
            set => imagemMarcaAgua = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// No range is enforced here; any int is stored as given.
        /// </summary>
        public virtual int TransparenciaMarcaAgua { get; set; }

        public virtual bool IsProdutorRural { get; set; }
        public virtual int IdEntidade { get; set; }

        MetaDto meta = new MetaDtoNull();

        public virtual MetaDto Meta
        {
            get => meta;
            set => meta = value ?? throw new ArgumentNullException(nameof(value));
        }
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still run on the placeholder.
    /// Assigning null still throws, and other assignments update a base field that no read ever
    /// returns, because every getter below yields a fixed empty value.
    /// </summary>
    public class EmitenteDtoNull : EmitenteDto
    {
        /// <summary>
        /// Each read builds a new null-object instance, so two reads of RamoAtividade from the
        /// placeholder are not the same reference; the same holds for the other null-object getters
        /// here.
        /// </summary>
        public override RamoAtividadeDto RamoAtividade => new RamoAtividadeDtoNull();
        public override RegimeTributarioDto RegimeTributario => new RegimeTributarioDtoNull();
        public override string Cnae => string.Empty;
        public override bool IsMatriz => false;
        public override bool IsEcommerce => false;
        public override bool NaoPresencialOutros => false;
        public override bool IncentivadorCultural => false;
        public override PontoDeVendaDto PontoDeVenda => new PontoDeVendaDtoNull();
        public override bool IsEmitente => false;
        public override FarmaciaDto Farmacia => new FarmaciaDtoNull();
        public override RegimeEspecialTributacao RegimeEspecialTributacao => RegimeEspecialTributacao.None;
        public override int RegimeApuracaoTributacao => 0;
        public override IEnumerable<int> ModulosAdicionais => Enumerable.Empty<int>();
        public override bool HabilitadoMei => false;
        public override string AutorizacaoEspecialSimplificada => string.Empty;
        public override IMendesDto IMendes => new IMendesDtoNull();
        public override LocalidadeDistrito LocalidadeDistrito => LocalidadeDistrito.None;
        public override byte[] ImagemNfse => new byte[0];
        public override byte[] ImagemMarcaAgua => new byte[0];
        public override int TransparenciaMarcaAgua => 0;
        public override bool IsProdutorRural => false;
        public override int IdEntidade => 0;
        public override MetaDto Meta => new MetaDtoNull();
    }
}
