/*
 * Holds one set of state ICMS tax data (situation code, operation, goods origin, calculation
 * modes, rates, bases and amounts) as a serializable object built on TributacaoBaseDto. Each
 * reference-typed member starts filled, either with a Null-object variant or an empty string or
 * CodigoDescricaoDto, and each setter for such a member rejects null. Readers can therefore use
 * SituacaoTributaria.Codigo and similar chains without null checks. The numeric members are plain
 * auto-properties with no range checks, so zero, negative or very large values are stored as
 * given. PercentualDtoNull derives from this class and pins most members to neutral values.
 */
using System;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// The KnownType attributes let a data-contract serializer accept CSTICMSDto, CSOSNDto and
    /// PercentualDtoNull instances where a declared type is the base. Without them, a subtype that
    /// is not otherwise registered fails during serialization.
    /// </summary>
    [KnownType(typeof(CSTICMSDto))]
    [KnownType(typeof(CSOSNDto))]
    [KnownType(typeof(PercentualDtoNull))]
    public class PercentualDto : TributacaoBaseDto
    {
        /// <summary>
        /// Null-object defaults keep every getter non-null from construction onward, and the
        /// throwing setters preserve that rule afterward. A new instance reports the CSTICMSDtoNull
        /// situation even when the data will later hold a CSOSN code.
        /// </summary>
        private SituacaoTributariaDto situacaoTributaria = new CSTICMSDtoNull();
        private OperacaoFiscalDto operacaoFiscal = new OperacaoFiscalDtoNull();
        private OrigemMercadoriaDto origemMercadoria = new OrigemMercadoriaDtoNull();
        private string observacao = string.Empty;
        private ModalidadeBaseCalculoDto modalidadeBaseCalculo = new ModalidadeBaseCalculoDtoNull();
        private ModalidadeBaseCalculoSTDto modalidadeBaseCalculoSt = new ModalidadeBaseCalculoSTDtoNull();
        /// <summary>
        /// Both exemption-reason members start as plain CodigoDescricaoDto instances rather than a
        /// Null subclass. Each field holds its own instance, so changing one does not change the
        /// other.
        /// </summary>
        private CodigoDescricaoDto motivoDesoneracaoIcms = new CodigoDescricaoDto();
        private CodigoDescricaoDto motivoDesoneracaoIcmsSt = new CodigoDescricaoDto();
        private string codigoBeneficioFiscal = string.Empty;
        private string codigoBeneficioFiscalUf = string.Empty;

        /// <summary>
        /// Assigning null throws ArgumentNullException. To clear a value, callers must assign the
        /// matching Null object, such as CSTICMSDtoNull, instead.
        /// </summary>
        public virtual SituacaoTributariaDto SituacaoTributaria
        {
            get => situacaoTributaria;
            set => situacaoTributaria = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual OperacaoFiscalDto OperacaoFiscal
        {
            get => operacaoFiscal;
            set => operacaoFiscal = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual OrigemMercadoriaDto OrigemMercadoria
        {
            get => origemMercadoria;
            set => origemMercadoria = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts as an empty string. Null is rejected, so an empty string is the only way to
        /// express "no observation".
        /// </summary>
        public virtual string Observacao
        {
            get => observacao;
            set => observacao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual decimal PercentualMva { get; set; }

        public virtual decimal PercentualInterno { get; set; }

        public virtual decimal PercentualBaseCalculoSt { get; set; }

        public virtual decimal PercentualDiferimento { get; set; }

        public virtual decimal PercentualSimplesNacional { get; set; }

        public virtual ModalidadeBaseCalculoDto ModalidadeBaseCalculo
        {
            get => modalidadeBaseCalculo;
            set => modalidadeBaseCalculo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual ModalidadeBaseCalculoSTDto ModalidadeBaseCalculoSt
        {
            get => modalidadeBaseCalculoSt;
            set => modalidadeBaseCalculoSt = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual decimal PercentualFundoCombatePobreza { get; set; }

        public virtual decimal ValorSt { get; set; }

        public virtual decimal ValorBaseCalculoSt { get; set; }

        public virtual decimal ValorDiferido { get; set; }

        public virtual decimal ValorCreditoSimplesNacional { get; set; }

        public virtual decimal PercentualReducaoBaseCalculoSt { get; set; }

        public virtual decimal PercentualReducaoBaseCalculo { get; set; }

        public virtual decimal ValorOperacao { get; set; }

        public virtual bool Interestadual { get; set; }

        public virtual CodigoDescricaoDto MotivoDesoneracaoIcms
        {
            get => motivoDesoneracaoIcms;
            set => motivoDesoneracaoIcms = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual CodigoDescricaoDto MotivoDesoneracaoIcmsSt
        {
            get => motivoDesoneracaoIcmsSt;
            set => motivoDesoneracaoIcmsSt = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual decimal ValorICMSDesonerado { get; set; }

        public virtual decimal ValorICMSStDesonerado { get; set; }

        /// <summary>
        /// Starts as ValorDeNota, so an object that never sets this member uses that exemption base
        /// type.
        /// </summary>
        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; set; } = TipoBaseCalculoDesonerado.ValorDeNota;

        public virtual decimal BaseCalculoStRetido { get; set; }

        public virtual decimal ValorIcmsStRetido { get; set; }

        public virtual decimal PercentualSubstituicaoTributaria { get; set; }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; set; }

        public virtual decimal ValorFundoCombatePobrezaStInterno { get; set; }

        public virtual decimal PercentualBaseCalculoIcmsEfetivo { get; set; }

        public virtual decimal ValorBaseCalculoIcmsEfetivo { get; set; }

        public virtual decimal PercentualIcmsEfetivo { get; set; }

        public virtual decimal ValorIcmsEfetivo { get; set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; set; }

        public virtual decimal ValorFundoCombatePobrezaInterno { get; set; }

        /// <summary>
        /// Unlike TipoBaseCalculoDesonerado, this member and TipoBaseCalculoDiferimento have no
        /// initializer, so they start at the enum's zero value.
        /// </summary>
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; set; }

        public virtual TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento { get; set; }

        public virtual decimal ValorIcmsSubstituto { get; set; }

        /// <summary>
        /// Concatenates the origin code with the situation code. If the situation Codigo is
        /// numeric, the "00" format pads it to at least two digits: origin 0 and situation 6 give
        /// "006", and origin 2 with situation 60 gives "260". Both codes are read through members
        /// that are never null.
        /// </summary>
        public override string ToText => $"{OrigemMercadoria.Codigo}{SituacaoTributaria.Codigo:00}";

        public virtual decimal PercentualAdRem { get; set; }

        public virtual decimal PercentualAdRemRetidoAnteriormente { get; set; }

        public virtual decimal PercentualAdRemDiferido { get; set; }

        public virtual decimal PercentualAdRemRetido { get; set; }

        public virtual decimal ValorAdRem { get; set; }

        public virtual decimal ValorAdRemRetidoAnteriormente { get; set; }

        public virtual decimal ValorAdRemDiferido { get; set; }

        public virtual decimal ValorAdRemRetido { get; set; }

        public virtual decimal QuantidadeTributada { get; set; }

        public virtual decimal QuantidadeTributadaRetidaAnteriormente { get; set; }

        public virtual decimal QuantidadeTributadaRetida { get; set; }

        public virtual decimal ValorIcmsOperacao { get; set; }

        /// <summary>
        /// This member and CodigoBeneficioFiscalUf start empty and reject null, so an empty string
        /// means that no benefit code is present.
        /// </summary>
        public virtual string CodigoBeneficioFiscal
        {
            get => codigoBeneficioFiscal;
            set => codigoBeneficioFiscal = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Defaults to true, so an object that never sets this member is marked to send the benefit
        /// code even when CodigoBeneficioFiscal is empty.
        /// </summary>
        public virtual bool EnviarCodigoBeneficioFiscal { get; set; } = true;

        /// <summary>
        /// An int with no initializer, so it starts at 0. Any integer is accepted, including
        /// negatives.
        /// </summary>
        public virtual int IndicadorDesoneracao { get; set; }

        public virtual decimal PercentualFundoCombatePobrezaDiferimento { get; set; }

        public virtual decimal ValorFundoCombatePobrezaDiferimento { get; set; }

        public virtual decimal ValorFundoCombatePobrezaEfetivo { get; set; }

        public virtual string CodigoBeneficioFiscalUf
        {
            get => codigoBeneficioFiscalUf;
            set => codigoBeneficioFiscalUf = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
