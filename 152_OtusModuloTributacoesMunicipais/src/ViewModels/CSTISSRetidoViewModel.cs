/*
 * View model for withheld ISS. It extends the normal view model with the amount at which
 * withholding starts, and when it builds the ISS DTO it also copies the IRRF settings.
 * CSTISSFactory.Criar creates it when the CST DTO has IsRetido set and IsNormal unset, and the
 * factory passes ValorIniciarRetencaoIss only to this class.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class CSTISSRetidoViewModel : CSTISSNormalViewModel
    {
        public CSTISSRetidoViewModel(CSTISSDto cstIssDto, decimal aliquotaCsll = 0, decimal aliquotaInss = 0, decimal aliquotaCpp = 0, decimal percentual = 0, decimal percentualBaseCalculo = 0, IndicadorExigibilidade indicadorExigibilidade = IndicadorExigibilidade.SemSuspensao, bool indicadorIncentivoFiscal = false, TipoTributacaoIss tipoTributacaoIss = TipoTributacaoIss.NaoIncide, NaturezaTributacaoIss naturezaTributacaoIss = NaturezaTributacaoIss.Tributacao, decimal valorIniciarRetencaoIss = 0, bool abaterValorCsllDoTotalLiquido = true, string numeroProcesso = null, decimal percentualSimplesNacional = 0, bool truncarValorImposto = false, decimal percentualIrrf = 0m, decimal valorDispensaIrrf = 0, bool abaterValorIrrfDoTotalLiquido = false, TipoImunidade tipoImunidade = TipoImunidade.Desconhecido)
            : base(cstIssDto, aliquotaCsll, aliquotaInss, aliquotaCpp, percentual, percentualBaseCalculo, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
        {
            // Percentual and PercentualBaseCalculo have already been set by the normal view model
            // constructor before this line runs.
            ValorIniciarRetencaoIss = valorIniciarRetencaoIss;
        }

        public decimal ValorIniciarRetencaoIss
        {
            get { return GetProperty(() => ValorIniciarRetencaoIss); }
            set { SetProperty(() => ValorIniciarRetencaoIss, value); }
        }

        public override ISSDto Dto()
        {
            // base.Dto() already carries the percentages. The IRRF values read here are the ones
            // the base view model received through the constructor chain.
            ISSDto dto = base.Dto();
      
            dto.PercentualIrrf = PercentualIrrf;
            dto.ValorDispensaIrrf = ValorDispensaIrrf;
            dto.ValorIniciarRetencaoIss = ValorIniciarRetencaoIss;
            dto.AbaterValorIrrfDoTotalLiquido = AbaterValorIrrfDoTotalLiquido;

            return dto;
        }
    }
}
