/*
 * View model for exempt ISS situations, built by CSTISSFactory.Criar when the CST DTO has none of
 * the normal, withheld or substitute flags. It forwards every value to CSTISSViewModel and holds
 * no percentage of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class CSTISSIsentoViewModel : CSTISSViewModel
    {
        public CSTISSIsentoViewModel(CSTISSDto cstIssDto, decimal aliquotaCsll, decimal aliquotaInss, decimal aliquotaCpp, IndicadorExigibilidade indicadorExigibilidade = IndicadorExigibilidade.SemSuspensao, bool indicadorIncentivoFiscal = false, TipoTributacaoIss tipoTributacaoIss = TipoTributacaoIss.NaoIncide, NaturezaTributacaoIss naturezaTributacaoIss = NaturezaTributacaoIss.Tributacao, bool abaterValorCsllDoTotalLiquido = true, string numeroProcesso = null, decimal percentualSimplesNacional = 0, bool truncarValorImposto = false, decimal percentualIrrf = 0m, decimal valorDispensaIrrf = 0, bool abaterValorIrrfDoTotalLiquido = false, TipoImunidade tipoImunidade = TipoImunidade.Desconhecido)
            : base(cstIssDto, aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
        {
        }

        /// <summary>
        /// Overrides the base check so this view model reports itself valid whatever values it
        /// holds.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
