/*
 * Holds the editable state for one ISS tax-situation code (CST) and turns it back into an ISSDto
 * through Dto. The constructor starts from a CSTISSDto plus stored tax settings, copies the scalar
 * values into notifying properties, fills four enum-backed selection lists and selects the saved
 * value in each. Two selection-change handlers keep field visibility in step with the chosen
 * exigibility indicator and tax nature. One of them, like MostrarCamposNfse, also reads
 * ConfiguracaoDto to see whether service invoices are transmitted. ObterCSTISSDto sets the CST
 * kind flags by checking this instance against four view-model types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    /// <summary>
    /// Abstract, so only subclasses are created, and their concrete type is what ObterCSTISSDto
    /// checks to fill the IsNormal, IsIsento, IsRetido and IsSubstituto flags.
    /// </summary>
    public abstract class CSTISSViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// Each argument feeds one property or one list selection. cstIssDto is read at once for
        /// Codigo and Descricao, so it must not be null.
        /// </summary>
        protected CSTISSViewModel(CSTISSDto cstIssDto, decimal aliquotaCsll, decimal aliquotaInss, decimal aliquotaCpp, 
            IndicadorExigibilidade indicadorExigibilidade, bool indicadorIncentivoFiscal, TipoTributacaoIss tipoTributacaoIss, NaturezaTributacaoIss naturezaTributacaoIss,
            bool abaterValorCsllDoTotalLiquido, string numeroProcesso, decimal percentualSimplesNacional, bool truncarValorImposto, decimal percentualIrrf,
            decimal valorDispensaIrrf, bool abaterValorIrrfDoTotalLiquido, TipoImunidade tipoImunidade)
        {
            Codigo = cstIssDto.Codigo;
            Descricao = cstIssDto.Descricao;
            AliquotaCsll = aliquotaCsll;
            AliquotaInss = aliquotaInss;
            AliquotaCpp = aliquotaCpp;
            IndicadorIncentivoFiscal = indicadorIncentivoFiscal;

            // The process-number and immunity-type fields start hidden. The exigibility handler
            // makes them visible only when it sees a matching indicator.
            NumeroProcessoVisivel = Visibility.Collapsed;
            TipoImunidadeVisivel = Visibility.Collapsed;

            // Each list is filled with every value of its enum as text/value pairs from
            // HelperEnum. It is then positioned on the saved value by comparing the enum with
            // Equals.
            IndicadoresExigibilidade = new Lista<KeyValuePair<String, IndicadorExigibilidade>>();
            IndicadoresExigibilidade.Adicionar(HelperEnum.ObterParDeValores<IndicadorExigibilidade>());
            // The handler is attached before Posicionar. If positioning raises the selection
            // event, the visibility flags then already match the saved indicator.
            IndicadoresExigibilidade.AlterouItemSelecionadoEvent += IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent;
            IndicadoresExigibilidade.Posicionar(a => a.Value.Equals(indicadorExigibilidade));

            TiposTributacaoIss = new Lista<KeyValuePair<String, TipoTributacaoIss>>();
            TiposTributacaoIss.Adicionar(HelperEnum.ObterParDeValores<TipoTributacaoIss>());
            // No handler is attached here, so changing the tax type affects nothing else in this
            // class.
            TiposTributacaoIss.Posicionar(a => a.Value.Equals(tipoTributacaoIss));

            NaturezasTributacaoIss = new Lista<KeyValuePair<String, NaturezaTributacaoIss>>();
            NaturezasTributacaoIss.Adicionar(HelperEnum.ObterParDeValores<NaturezaTributacaoIss>());
            // Same order as above: subscribe first, then position, so MostrarAliquotaSn can
            // reflect the saved tax nature.
            NaturezasTributacaoIss.AlterouItemSelecionadoEvent += NaturezasTributacaoIssOnAlterouItemSelecionadoEvent;
            NaturezasTributacaoIss.Posicionar(a => a.Value.Equals(naturezaTributacaoIss));

            PercentualSimplesNacional = percentualSimplesNacional;

            AbaterValorCsllDoTotalLiquido = abaterValorCsllDoTotalLiquido;
            // NumeroProcesso is stored whether or not its field is currently visible.
            NumeroProcesso = numeroProcesso;

            TruncarValorImposto = truncarValorImposto;
            PercentualIrrf = percentualIrrf;
            ValorDispensaIrrf = valorDispensaIrrf;
            AbaterValorIrrfDoTotalLiquido = abaterValorIrrfDoTotalLiquido;

            TiposImunidade = new Lista<KeyValuePair<String, TipoImunidade>>();
            TiposImunidade.Adicionar(HelperEnum.ObterParDeValores<TipoImunidade>());
            TiposImunidade.Posicionar(a => a.Value.Equals(tipoImunidade));
        }

        /// <summary>
        /// Recomputes whether the Simples Nacional rate field is shown whenever the tax-nature
        /// selection changes.
        /// </summary>
        private void NaturezasTributacaoIssOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<String, NaturezaTributacaoIss> keyValuePair)
        {
            // Example: with invoice transmission on and
            // MicroempresaEmpresaParticipanteSimpleNacional chosen, the result is Visible. With
            // transmission off, it is Collapsed for any nature. PercentualSimplesNacional itself
            // is never reset here.
            MostrarAliquotaSn = ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor && keyValuePair.Value == NaturezaTributacaoIss.MicroempresaEmpresaParticipanteSimpleNacional 
                ? Visibility.Visible : Visibility.Collapsed;
        }

        private void IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent(
            object sender,
            KeyValuePair<String, IndicadorExigibilidade> keyValuePair)
        {
            // Only the two suspended-exigibility values show the process number. Switching away
            // hides the field but keeps NumeroProcesso, so Dto still sends whatever was typed.
            NumeroProcessoVisivel = keyValuePair.Value == IndicadorExigibilidade.ExigibilidadeSuspensaDecisaoSentenca
                                    || keyValuePair.Value == IndicadorExigibilidade.ExigibilidadeSuspensaProcAdministrativo
                                    ? Visibility.Visible : Visibility.Collapsed;

            // Example: choosing Imunidade shows the immunity type and hides the process number.
            // The two flags are computed independently, and both are Collapsed for any other
            // indicator.
            TipoImunidadeVisivel = keyValuePair.Value == IndicadorExigibilidade.Imunidade
                                   ? Visibility.Visible : Visibility.Collapsed;
        }

        #region View Model

        /// <summary>
        /// Codigo and Descricao come straight from the DTO, use plain auto-properties without
        /// GetProperty/SetProperty, and only subclasses can reassign them.
        /// </summary>
        public int Codigo { get; protected set; }

        public String Descricao { get; protected set; }

        /// <summary>
        /// Properties from here on use GetProperty/SetProperty, passing a lambda that names the
        /// property to the base-class helpers.
        /// </summary>
        public decimal AliquotaCsll
        {
            get { return GetProperty(() => AliquotaCsll); }
            set { SetProperty(() => AliquotaCsll, value); }
        }

        public decimal AliquotaInss
        {
            get { return GetProperty(() => AliquotaInss); }
            set { SetProperty(() => AliquotaInss, value); }
        }

        public decimal AliquotaCpp
        {
            get { return GetProperty(() => AliquotaCpp); }
            set { SetProperty(() => AliquotaCpp, value); }
        }

        public bool IndicadorIncentivoFiscal
        {
            get { return GetProperty(() => IndicadorIncentivoFiscal); }
            set { SetProperty(() => IndicadorIncentivoFiscal, value); }
        }

        public bool AbaterValorCsllDoTotalLiquido
        {
            get { return GetProperty(() => AbaterValorCsllDoTotalLiquido); }
            set { SetProperty(() => AbaterValorCsllDoTotalLiquido, value); }
        }

        public String NumeroProcesso
        {
            get { return GetProperty(() => NumeroProcesso); }
            set { SetProperty(() => NumeroProcesso, value); }
        }

        public Visibility NumeroProcessoVisivel
        {
            get { return GetProperty(() => NumeroProcessoVisivel); }
            set { SetProperty(() => NumeroProcessoVisivel, value); }
        }

        public Visibility TipoImunidadeVisivel
        {
            get { return GetProperty(() => TipoImunidadeVisivel); }
            set { SetProperty(() => TipoImunidadeVisivel, value); }
        }

        public bool TruncarValorImposto
        {
            get { return GetProperty(() => TruncarValorImposto); }
            set { SetProperty(() => TruncarValorImposto, value); }
        }

        public decimal PercentualIrrf
        {
            get { return GetProperty(() => PercentualIrrf); }
            set { SetProperty(() => PercentualIrrf, value); }
        }

        public decimal ValorDispensaIrrf
        {
            get { return GetProperty(() => ValorDispensaIrrf); }
            set { SetProperty(() => ValorDispensaIrrf, value); }
        }

        public bool AbaterValorIrrfDoTotalLiquido
        {
            get { return GetProperty(() => AbaterValorIrrfDoTotalLiquido); }
            set { SetProperty(() => AbaterValorIrrfDoTotalLiquido, value); }
        }

        /// <summary>
        /// These list properties have public setters. Assigning a new list would leave the handlers
        /// attached in the constructor on the old instance.
        /// </summary>
        public Lista<KeyValuePair<String, IndicadorExigibilidade>> IndicadoresExigibilidade { get; set; }

        public Lista<KeyValuePair<String, TipoTributacaoIss>> TiposTributacaoIss { get; set; }

        public Lista<KeyValuePair<String, NaturezaTributacaoIss>> NaturezasTributacaoIss { get; set; }

        /// <summary>
        /// Only the tax-nature handler assigns this, and the constructor sets no starting value.
        /// </summary>
        public Visibility MostrarAliquotaSn
        {
            get { return GetProperty(() => MostrarAliquotaSn); }
            set { SetProperty(() => MostrarAliquotaSn, value); }
        }

        public decimal PercentualSimplesNacional
        {
            get { return GetProperty(() => PercentualSimplesNacional); }
            set { SetProperty(() => PercentualSimplesNacional, value); }
        }

        public Lista<KeyValuePair<String, TipoImunidade>> TiposImunidade { get; set; }

        /// <summary>
        /// Computed on every read and has no setter or SetProperty call, so the value shown depends
        /// on when the view reads it.
        /// </summary>
        public Visibility MostrarCamposNfse
        {
            get { return ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor ? Visibility.Visible : Visibility.Collapsed; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Rebuilds a CSTISSDto from Codigo and Descricao. Each Is flag is a HelperObject.Is check
        /// of this instance against one CST view-model type, so the subclass decides them rather
        /// than any stored field.
        /// </summary>
        protected CSTISSDto ObterCSTISSDto()
        {
            var cstIssDto = new CSTISSDto
                {
                    Codigo = Codigo,
                    Descricao = Descricao,
                    IsNormal = HelperObject.Is<CSTISSNormalViewModel>(this),
                    IsIsento = HelperObject.Is<CSTISSIsentoViewModel>(this),
                    IsRetido = HelperObject.Is<CSTISSRetidoViewModel>(this),
                    IsSubstituto = HelperObject.Is<CSTISSSubstitutoViewModel>(this)
                };
            return cstIssDto;
        }

        /// <summary>
        /// Virtual so subclasses can extend the result. Enum values come from each list's
        /// ItemSelecionado, so the DTO carries the user's current selections rather than the
        /// constructor arguments. NumeroProcesso passes through HelperString.ToStringEmptyWhenNull
        /// on the way.
        /// </summary>
        public virtual ISSDto Dto()
        {
            var dto = new ISSDto
                {
                    CstIss = ObterCSTISSDto(),
                    AliquotaCsll = AliquotaCsll,
                    AliquotaInss = AliquotaInss,
                    AliquotaCpp = AliquotaCpp,
                    IndicadorIncentivoFiscal = IndicadorIncentivoFiscal,

                    IndicadorExigibilidade = IndicadoresExigibilidade.ItemSelecionado.Value,
                    TipoTributacaoIss = TiposTributacaoIss.ItemSelecionado.Value,
                    NaturezaTributacaoIss = NaturezasTributacaoIss.ItemSelecionado.Value,
                    AbaterValorCsllDoTotalLiquido = AbaterValorCsllDoTotalLiquido,
                    NumeroProcesso = HelperString.ToStringEmptyWhenNull(NumeroProcesso),

                    PercentualSimplesNacional = PercentualSimplesNacional,

                    TruncarValorImposto = TruncarValorImposto,
                    PercentualIrrf = PercentualIrrf,
                    ValorDispensaIrrf = ValorDispensaIrrf,
                    AbaterValorIrrfDoTotalLiquido = AbaterValorIrrfDoTotalLiquido,
                    TipoImunidade = TiposImunidade.ItemSelecionado.Value
                };
            return dto;
        }
        #endregion

        /// <summary>
        /// Realiza o dispose.
        /// </summary>
        public override void Dispose()
        {
            // Detaches the exigibility handler from its list before the base dispose runs.
            IndicadoresExigibilidade.AlterouItemSelecionadoEvent -= IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
