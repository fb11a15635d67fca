/*
 * Builds the CST ISS view model that matches a tax situation. Callers chain the Setar methods,
 * each of which stores one value and returns the same factory, and then call Criar. Criar reads
 * the flags on the stored CSTISSDto and passes the collected values to the Normal, Retido,
 * Substituto or Isento view model constructor. Values that are never set keep their field
 * defaults, so unset decimals reach the view model as zero and unset booleans as false. The
 * setters may be called in any order, but SetarCstIss must run before Criar.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class CSTISSFactory
    {
        /// <summary>
        /// Static, so every factory instance shares it: Criar uses the DTO from the latest
        /// SetarCstIss call on any instance, and it throws a NullReferenceException if no such call
        /// has been made.
        /// </summary>
        private static CSTISSDto _cstIssDto;
        private decimal _aliquotaCsll;
        private decimal _aliquotaCpp;
        private decimal _aliquotaInss;
        /// <summary>
        /// Stays at the enum's default value unless SetarIndicadorExigibilidade is called; the
        /// SemSuspensao default applies only to calls made without an argument.
        /// </summary>
        private IndicadorExigibilidade _indicadorExigibilidade;
        private bool _indicadorIncentivoFiscal;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private decimal _percentual;
        private decimal _percentualBaseCalculo;
        private decimal _percentualIrrf;
        private TipoTributacaoIss _tipoTributacaoIss;
        private decimal _valorDispensaIrrf;
        private decimal _valorIniciarRetencaoIss;
        private bool _abaterValorIrrfDoTotalLiquido;
        private bool _abaterValorCsllDoTotalLiquido;
        private string _numeroProcesso;
        private decimal _percentualSimplesNacional;
        private bool _truncarValorImposto;
        private TipoImunidade _tipoImunidade;

        public CSTISSFactory SetarOperacaoFiscal(OperacaoFiscalDto operacaoFiscal)
        {
            return this;
        }

        /// <summary>
        /// Criar uses this DTO to choose the view model, and the DTO itself is also passed on to
        /// the view model it creates.
        /// </summary>
        public CSTISSFactory SetarCstIss(CSTISSDto cstIssDto)
        {
            _cstIssDto = cstIssDto;

            return this;
        }

        /// <summary>
        /// Percentual and PercentualBaseCalculo go to the Normal, Retido and Substituto view models
        /// but not to the Isento one.
        /// </summary>
        public CSTISSFactory SetarPercentual(decimal percentual = 0)
        {
            _percentual = percentual;

            return this;
        }

        public CSTISSFactory SetarPercentualBaseCalculo(decimal percentualBaseCalculo = 0)
        {
            _percentualBaseCalculo = percentualBaseCalculo;

            return this;
        }

        public CSTISSFactory SetarPercentualIrrf(decimal percentualIrrf = 0)
        {
            _percentualIrrf = percentualIrrf;

            return this;
        }

        public CSTISSFactory SetarValorDispensaIrrf(decimal valorDispensaIrrf = 0)
        {
            _valorDispensaIrrf = valorDispensaIrrf;

            return this;
        }

        /// <summary>
        /// Criar passes this value only to the Retido view model and drops it for every other CST
        /// kind.
        /// </summary>
        public CSTISSFactory SetarValorIniciarRetencaoIss(decimal valorIniciarRetencaoIss = 0)
        {
            _valorIniciarRetencaoIss = valorIniciarRetencaoIss;

            return this;
        }

        public CSTISSFactory SetarAliquotaCsll(decimal aliquotaCsll = 0)
        {
            _aliquotaCsll = aliquotaCsll;

            return this;
        }

        public CSTISSFactory SetarAliquotaCpp(decimal aliquotaCpp = 0)
        {
            _aliquotaCpp = aliquotaCpp;

            return this;
        }

        public CSTISSFactory SetarAliquotaInss(decimal aliquotaInss = 0)
        {
            _aliquotaInss = aliquotaInss;

            return this;
        }

        public CSTISSFactory SetarIndicadorIncentivoFiscal(bool indicadorIncentivoFiscal = false)
        {
            _indicadorIncentivoFiscal = indicadorIncentivoFiscal;

            return this;
        }

        public CSTISSFactory SetarIndicadorExigibilidade(IndicadorExigibilidade indicadorExigibilidade = IndicadorExigibilidade.SemSuspensao)
        {
            _indicadorExigibilidade = indicadorExigibilidade;

            return this;
        }

        /// <summary>
        /// Unlike the numeric setters, this setter and the ones after it have no default argument,
        /// so callers must pass a value.
        /// </summary>
        public CSTISSFactory SetarNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;

            return this;
        }

        public CSTISSFactory SetarTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;

            return this;
        }

        public CSTISSFactory SetarAbaterValorIrrfDoTotalLiquido(bool abaterValorIrrfDoTotalLiquido)
        {
            _abaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido;

            return this;
        }

        public CSTISSFactory SetarAbaterValorCsllDoTotalLiquido(bool abaterValorCsllDoTotalLiquido)
        {
            _abaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido;

            return this;
        }

        public CSTISSFactory SetarNumeroProcesso(string numeroProcesso)
        {
            _numeroProcesso = numeroProcesso;

            return this;
        }

        public CSTISSFactory SetarPercentualSimplesNacional(decimal percentualSimplesNacional)
        {
            _percentualSimplesNacional = percentualSimplesNacional;

            return this;
        }

        public CSTISSFactory SetarTruncarValorImposto(bool truncarValorImposto)
        {
            _truncarValorImposto = truncarValorImposto;

            return this;
        }

        public CSTISSFactory SetarTipoImunidade(TipoImunidade tipoImunidade)
        {
            _tipoImunidade = tipoImunidade;

            return this;
        }

        /// <summary>
        /// The flags are tested in a fixed order (IsNormal, then IsRetido, then IsSubstituto), so a
        /// DTO with more than one flag set gets the first match. For example, a DTO with both
        /// IsRetido and IsSubstituto true yields a CSTISSRetidoViewModel.
        /// </summary>
        public CSTISSViewModel Criar()
        {
            if (_cstIssDto.IsNormal)
                return new CSTISSNormalViewModel(_cstIssDto, _aliquotaCsll, _aliquotaInss, _aliquotaCpp, _percentual, _percentualBaseCalculo, _indicadorExigibilidade, _indicadorIncentivoFiscal,
                    _tipoTributacaoIss, _naturezaTributacaoIss, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);

            // The Retido constructor takes an extra valorIniciarRetencaoIss argument right after
            // the nature of taxation, so its argument order differs from the other constructors.
            if (_cstIssDto.IsRetido)
                return new CSTISSRetidoViewModel(_cstIssDto, _aliquotaCsll, _aliquotaInss, _aliquotaCpp, _percentual, _percentualBaseCalculo, _indicadorExigibilidade, _indicadorIncentivoFiscal,
                    _tipoTributacaoIss, _naturezaTributacaoIss, _valorIniciarRetencaoIss, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);

            if (_cstIssDto.IsSubstituto)
                return new CSTISSSubstitutoViewModel(_cstIssDto, _aliquotaCsll, _aliquotaInss, _aliquotaCpp, _percentual, _percentualBaseCalculo, _indicadorExigibilidade, _indicadorIncentivoFiscal,
                    _tipoTributacaoIss, _naturezaTributacaoIss, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);

            // Reached when none of the three flags is set. The Isento view model takes no
            // percentages, so values given to SetarPercentual and SetarPercentualBaseCalculo are
            // ignored here.
            return new CSTISSIsentoViewModel(_cstIssDto, _aliquotaCsll, _aliquotaInss, _aliquotaCpp, _indicadorExigibilidade, _indicadorIncentivoFiscal,
                _tipoTributacaoIss, _naturezaTributacaoIss, _abaterValorCsllDoTotalLiquido, _numeroProcesso, _percentualSimplesNacional, _truncarValorImposto, _percentualIrrf, _valorDispensaIrrf, _abaterValorIrrfDoTotalLiquido, _tipoImunidade);
        }
    }
}
