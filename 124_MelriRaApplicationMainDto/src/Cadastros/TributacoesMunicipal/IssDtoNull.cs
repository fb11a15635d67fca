/*
 * Null object for ISS settings: every property of ISSDto and its base is overridden to a constant,
 * so reads give zeros, empty text and fixed defaults whatever was assigned. Only getters are
 * overridden, so setters inherited from ISSDto still run, but their writes never show in reads.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal
{
    public class ISSDtoNull : ISSDto
    {
        public override decimal AliquotaCsll => decimal.Zero;
        public override decimal ValorCsll => decimal.Zero;
        public override decimal AliquotaInss => decimal.Zero;
        public override decimal AliquotaCpp => decimal.Zero;
        public override decimal ValorInss => decimal.Zero;
        public override decimal ValorCpp => decimal.Zero;
        public override bool IndicadorIncentivoFiscal => false;

        /// <summary>
        /// These constants match ISSDto's initializers, as do the two abatement flags and
        /// TruncarValorImposto being true.
        /// </summary>
        public override IndicadorExigibilidade IndicadorExigibilidade =>
            IndicadorExigibilidade.ExigivelNaoJudiciariamente;

        public override TipoTributacaoIss TipoTributacaoIss => TipoTributacaoIss.ServicoPrestado;
        public override NaturezaTributacaoIss NaturezaTributacaoIss => NaturezaTributacaoIss.None;
        public override decimal ValorUnidade => decimal.Zero;
        public override decimal ValorBaseCalculo => decimal.Zero;
        public override decimal Valor => decimal.Zero;
        public override decimal ValorIrrf => decimal.Zero;
        /// <summary>
        /// A new CSTISSDtoNull is built on each read, so repeated reads return different instances;
        /// the same holds for OperacaoFiscal below.
        /// </summary>
        public override CSTISSDto CstIss => new CSTISSDtoNull();
        public override decimal Percentual => decimal.Zero;
        public override decimal PercentualBaseCalculo => decimal.Zero;
        public override decimal PercentualIrrf => decimal.Zero;
        public override decimal ValorDispensaIrrf => decimal.Zero;
        public override decimal ValorIniciarRetencaoIss => decimal.Zero;
        public override OperacaoFiscalDto OperacaoFiscal => new OperacaoFiscalDtoNull();
        public override decimal ValorReducaoBaseCalculo => decimal.Zero;
        /// <summary>
        /// Returns 0 directly instead of reading Codigo from CstIss as the base does.
        /// </summary>
        public override int CstCodigo => default;
        public override bool AbaterValorIrrfDoTotalLiquido => true;
        public override bool AbaterValorCsllDoTotalLiquido => true;
        public override string NumeroProcesso => string.Empty;
        public override decimal PercentualSimplesNacional => decimal.Zero;
        public override bool TruncarValorImposto => true;
        public override TipoImunidade TipoImunidade => TipoImunidade.Nenhum;
    }
}
