/*
 * Holds one ISS taxation setup: the shared base amounts plus the CST, fiscal operation, IRRF,
 * CSLL, INSS and CPP rates and values, and several flags and enums. Reference members start as
 * null objects and several flags start true, so a new instance has usable defaults. The known-type
 * attribute lets data-contract serializers accept ISSDtoNull where this type is declared.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal
{
    [KnownType(typeof(ISSDtoNull))]
    public class ISSDto : TributacaoBaseDto
    {
        public virtual CSTISSDto CstIss
        {
            get => cstIss;
            set => cstIss = value;
        }

        public virtual decimal PercentualIrrf { get; set; }
        public virtual decimal ValorDispensaIrrf { get; set; }
        public virtual decimal ValorIniciarRetencaoIss { get; set; }

        public virtual OperacaoFiscalDto OperacaoFiscal
        {
            get => operacaoFiscal;
            set => operacaoFiscal = value;
        }

        public virtual decimal ValorIrrf { get; set; }
        public virtual decimal AliquotaCsll { get; set; }
        public virtual decimal ValorCsll { get; set; }
        public virtual decimal AliquotaInss { get; set; }
        public virtual decimal AliquotaCpp { get; set; }
        public virtual decimal ValorCpp { get; set; }
        public virtual decimal ValorInss { get; set; }
        public virtual bool IndicadorIncentivoFiscal { get; set; }

        /// <summary>
        /// Defaults to ExigivelNaoJudiciariamente, the same value ISSDtoNull returns.
        /// </summary>
        public virtual IndicadorExigibilidade IndicadorExigibilidade { get; set; } =
            IndicadorExigibilidade.ExigivelNaoJudiciariamente;

        public virtual NaturezaTributacaoIss NaturezaTributacaoIss { get; set; }
        public virtual TipoTributacaoIss TipoTributacaoIss { get; set; } = TipoTributacaoIss.ServicoPrestado;
        public virtual decimal ValorReducaoBaseCalculo { get; set; }
        /// <summary>
        /// Both abatement flags and TruncarValorImposto below default to true, matching ISSDtoNull;
        /// NaturezaTributacaoIss and TipoImunidade keep their enum default.
        /// </summary>
        public virtual bool AbaterValorIrrfDoTotalLiquido { get; set; } = true;
        public virtual bool AbaterValorCsllDoTotalLiquido { get; set; } = true;
        /// <summary>
        /// Reads Codigo from CstIss, falling back to 0 only if CstIss has been set to null; with
        /// the default null object it reads that object's Codigo.
        /// </summary>
        public virtual int CstCodigo => CstIss?.Codigo ?? default(int);

        public virtual string NumeroProcesso
        {
            get => numeroProcesso;
            set => numeroProcesso = value;
        }

        public virtual decimal PercentualSimplesNacional { get; set; }
        public virtual bool TruncarValorImposto { get; set; } = true;
        public virtual TipoImunidade TipoImunidade { get; set; }

        private CSTISSDto cstIss = new CSTISSDtoNull();
        private OperacaoFiscalDto operacaoFiscal = new OperacaoFiscalDtoNull();
        private string numeroProcesso = string.Empty;
    }
}
