/*
 * View model for ISS under tax substitution. It adds no members, so it behaves exactly like
 * CSTISSNormalViewModel, including the Percentual validation and the DTO copy. CSTISSFactory.Criar
 * returns it when the CST DTO has IsSubstituto set and neither IsNormal nor IsRetido.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class CSTISSSubstitutoViewModel : CSTISSNormalViewModel
    {
        /// <summary>
        /// Forwards every argument unchanged to the normal view model constructor, which also
        /// records the CST code that the static Percentual validation reads.
        /// </summary>
        public CSTISSSubstitutoViewModel(CSTISSDto cstIssDto, decimal aliquotaCsll = 0, decimal aliquotaInss = 0, decimal aliquotaCpp = 0, decimal percentual = 0, decimal percentualBaseCalculo = 0, IndicadorExigibilidade indicadorExigibilidade = IndicadorExigibilidade.SemSuspensao, bool indicadorIncentivoFiscal = false, TipoTributacaoIss tipoTributacaoIss = TipoTributacaoIss.NaoIncide, NaturezaTributacaoIss naturezaTributacaoIss = NaturezaTributacaoIss.Tributacao, bool abaterValorCsllDoTotalLiquido = true, string numeroProcesso = null, decimal percentualSimplesNacional = 0, bool truncarValorImposto = false, decimal percentualIrrf = 0m, decimal valorDispensaIrrf = 0, bool abaterValorIrrfDoTotalLiquido = false, TipoImunidade tipoImunidade = TipoImunidade.Desconhecido)
            : base(cstIssDto, aliquotaCsll, aliquotaInss, aliquotaCpp, percentual, percentualBaseCalculo, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
        {
        }
    }
}
