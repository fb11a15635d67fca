/*
 * Backs the municipal ISS tax panel with bindable properties that mirror an ISSDto.
 * ProjectedAsViewModel loads the DTO's values into these properties. It also builds the four
 * selection lists from enum values and positions each list on the DTO's current value. Most rate
 * and amount setters write straight back into Dto as they change, while AtualizarDto copies the
 * whole state, including each selected list item, into a given ISSDto. Choosing an exigibility
 * indicator shows or hides the process-number and immunity-type fields. ProjectedAsViewModel must
 * have run before AtualizarDto or Dispose, because those methods dereference the lists it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    public class ISSComumViewModel : ViewModelDtoBase<ISSDto>
    {
        #region Propriedades
        public decimal AliquotaCsll
        {
            get { return GetProperty(() => AliquotaCsll); }
            // The callback copies the new value into Dto, so Dto follows each edit without waiting
            // for AtualizarDto. The other rate and amount setters that pass a callback work the
            // same way.
            set { SetProperty(() => AliquotaCsll, value, () => { Dto.AliquotaCsll = AliquotaCsll; }); }
        }

        public decimal AliquotaInss
        {
            get { return GetProperty(() => AliquotaInss); }
            set { SetProperty(() => AliquotaInss, value, () => { Dto.AliquotaInss = AliquotaInss; }); }
        }

        public decimal AliquotaCpp
        {
            get { return GetProperty(() => AliquotaCpp); }
            set { SetProperty(() => AliquotaCpp, value, () => { Dto.AliquotaCpp = AliquotaCpp; }); }
        }

        public decimal ValorCpp
        {
            get { return GetProperty(() => ValorCpp); }
            set { SetProperty(() => ValorCpp, value, () => { Dto.ValorCpp = ValorCpp; }); }
        }

        public decimal ValorCsll
        {
            get { return GetProperty(() => ValorCsll); }
            set { SetProperty(() => ValorCsll, value, () => { Dto.ValorCsll = ValorCsll; }); }
        }

        public decimal ValorInss
        {
            get { return GetProperty(() => ValorInss); }
            set { SetProperty(() => ValorInss, value, () => { Dto.ValorInss = ValorInss; }); }
        }

        public decimal ValorReducaoBaseCalculo
        {
            get { return GetProperty(() => ValorReducaoBaseCalculo); }
            set { SetProperty(() => ValorReducaoBaseCalculo, value, () => { Dto.ValorReducaoBaseCalculo = ValorReducaoBaseCalculo; }); }
        }

        /// <summary>
        /// The three lists below and TiposImunidade stay null until ProjectedAsViewModel creates
        /// them.
        /// </summary>
        public Lista<KeyValuePair<string, IndicadorExigibilidade>> IndicadoresExigibilidade { get; set; }

        public Lista<KeyValuePair<string, TipoTributacaoIss>> TiposTributacaoIss { get; set; }

        public Lista<KeyValuePair<string, NaturezaTributacaoIss>> NaturezasTributacaoIss { get; set; }

        public string NumeroProcesso
        {
            get { return GetProperty(() => NumeroProcesso); }
            // This setter has no callback, so the process number reaches a DTO only through
            // AtualizarDto. The same holds for PercentualSn.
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

        public decimal PercentualSn
        {
            get { return GetProperty(() => PercentualSn); }
            set { SetProperty(() => PercentualSn, value); }
        }

        public decimal PercentualIrrf
        {
            get { return GetProperty(() => PercentualIrrf); }
            // The IRRF setters write back through Dto.To<ISSDto>(), which is also how
            // ProjectedAsViewModel reads these values.
            set { SetProperty(() => PercentualIrrf, value, () => { Dto.To<ISSDto>().PercentualIrrf = PercentualIrrf; }); }
        }

        public decimal ValorDispensaIrrf
        {
            get { return GetProperty(() => ValorDispensaIrrf); }
            set { SetProperty(() => ValorDispensaIrrf, value, () => { Dto.To<ISSDto>().ValorDispensaIrrf = ValorDispensaIrrf; }); }
        }

        public decimal ValorIrrf
        {
            get { return GetProperty(() => ValorIrrf); }
            set { SetProperty(() => ValorIrrf, value, () => { Dto.To<ISSDto>().ValorIrrf = ValorIrrf; }); }
        }

        public Visibility MostrarCamposNfse
        {
            get
            {
                // The value is computed on each read from the configuration's service-invoice
                // transmission flag. Nothing in this class raises a change notification for it.
                return ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Lista<KeyValuePair<string, TipoImunidade>> TiposImunidade { get; set; }
        #endregion


        #region Construtor
        public ISSComumViewModel(ISSDto issDto) : base(issDto)
        {
        }
        #endregion

        #region MyRegion

        /// <summary>
        /// Refreshes only the computed amounts from a recalculated DTO: CSLL, INSS, CPP, IRRF
        /// dispensation and IRRF. Rates and selections are left unchanged. Each assignment goes
        /// through its setter, so the callbacks also copy the new amounts into Dto.
        /// </summary>
        public void Totalizar(ISSDto tributacao)
        {
            ValorCsll = tributacao.ValorCsll;
            ValorInss = tributacao.ValorInss;
            ValorCpp = tributacao.ValorCpp;
            ValorDispensaIrrf = tributacao.ValorDispensaIrrf;
            ValorIrrf = tributacao.ValorIrrf;
        }
        #endregion

        #region Event Handlers

        private void IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, IndicadorExigibilidade> keyValuePair)
        {
            // Either suspension indicator shows the process-number field, and every other value
            // hides it. For example, ImuneOuIsenta hides the process number and shows the immunity
            // type.
            NumeroProcessoVisivel = keyValuePair.Value == IndicadorExigibilidade.ExigibilidadeSuspensaPorDecisaoJudicial || keyValuePair.Value == IndicadorExigibilidade.ExigibilidadeSuspensaPorProcessoAdministrativo
                ? Visibility.Visible : Visibility.Collapsed;

            TipoImunidadeVisivel = keyValuePair.Value == IndicadorExigibilidade.ImuneOuIsenta ? Visibility.Visible : Visibility.Collapsed;
        }


        #endregion

        #region Membros Herdados
        public override void ProjectedAsViewModel()
        {
            AliquotaCsll = Dto.AliquotaCsll;
            ValorReducaoBaseCalculo = Dto.ValorReducaoBaseCalculo;
            ValorCsll = Dto.ValorCsll;
            AliquotaInss = Dto.AliquotaInss;
            AliquotaCpp = Dto.AliquotaCpp;
            ValorInss = Dto.ValorInss;
            ValorCpp = Dto.ValorCpp;

            IndicadoresExigibilidade = new Lista<KeyValuePair<string, IndicadorExigibilidade>>();
            IndicadoresExigibilidade.Adicionar(HelperEnum.ObterParDeValores<IndicadorExigibilidade>());
            // The handler is attached before Posicionar. If positioning raises the selection
            // event, the visibility flags are then set for the loaded indicator.
            IndicadoresExigibilidade.AlterouItemSelecionadoEvent += IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent;
            IndicadoresExigibilidade.Posicionar(c => c.Value.Equals(Dto.IndicadorExigibilidade));

            TiposTributacaoIss = new Lista<KeyValuePair<string, TipoTributacaoIss>>();
            TiposTributacaoIss.Adicionar(HelperEnum.ObterParDeValores<TipoTributacaoIss>());
            TiposTributacaoIss.Posicionar(c => c.Value.Equals(Dto.TipoTributacaoIss));

            NaturezasTributacaoIss = new Lista<KeyValuePair<string, NaturezaTributacaoIss>>();
            NaturezasTributacaoIss.Adicionar(HelperEnum.ObterParDeValores<NaturezaTributacaoIss>());
            NaturezasTributacaoIss.Posicionar(c => c.Value.Equals(Dto.NaturezaTributacaoIss));

            NumeroProcesso = Dto.NumeroProcesso;

            // The DTO's PercentualSimplesNacional is held here as PercentualSn.
            PercentualSn = Dto.PercentualSimplesNacional;
            PercentualIrrf = Dto.To<ISSDto>().PercentualIrrf;
            ValorDispensaIrrf = Dto.To<ISSDto>().ValorDispensaIrrf;
            ValorIrrf = Dto.To<ISSDto>().ValorIrrf;

            TiposImunidade = new Lista<KeyValuePair<string, TipoImunidade>>();
            TiposImunidade.Adicionar(HelperEnum.ObterParDeValores<TipoImunidade>());
            TiposImunidade.Posicionar(c => c.Value == Dto.To<ISSDto>().TipoImunidade);
        }


        public override void AtualizarDto<T>(ref T dto)
        {

            // The cast gives null when dto is not an ISSDto. In that case, or when IsNaoNfe holds,
            // the DTO is left untouched and the base update is skipped.
            var issDto = dto as ISSDto;

            if (issDto.IsNull() || issDto.IsNaoNfe())
                return;


            issDto.ValorReducaoBaseCalculo = ValorReducaoBaseCalculo;
            issDto.AliquotaCsll = AliquotaCsll;
            issDto.AliquotaInss = AliquotaInss;
            issDto.AliquotaCpp = AliquotaCpp;

            issDto.ValorCsll = ValorCsll;
            issDto.ValorInss = ValorInss;
            issDto.ValorCpp = ValorCpp;

            // The incentive indicator has no property on this view model, so it is copied from
            // this view model's own Dto rather than from the screen.
            issDto.IndicadorIncentivoFiscal = Dto.IndicadorIncentivoFiscal;
            // Each list's ItemSelecionado supplies the chosen enum value. The lists exist only
            // after ProjectedAsViewModel has run.
            issDto.IndicadorExigibilidade = IndicadoresExigibilidade.ItemSelecionado.Value;
            issDto.TipoTributacaoIss = TiposTributacaoIss.ItemSelecionado.Value;
            issDto.NaturezaTributacaoIss = NaturezasTributacaoIss.ItemSelecionado.Value;
            issDto.NumeroProcesso = NumeroProcesso;
            issDto.PercentualSimplesNacional = PercentualSn;

            issDto.PercentualIrrf = PercentualIrrf;

            issDto.ValorDispensaIrrf = ValorDispensaIrrf;
            issDto.ValorIrrf = ValorIrrf;
            issDto.TipoImunidade = TiposImunidade.ItemSelecionado.Value;

            // The base update runs last, after every ISS field has been filled in.
            base.AtualizarDto(ref issDto);
        }

        public override void Dispose()
        {
            // This detaches the handler attached in ProjectedAsViewModel. It relies on that method
            // having created IndicadoresExigibilidade.
            IndicadoresExigibilidade.AlterouItemSelecionadoEvent -= IndicadoresExigibilidadeOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        #endregion
    }
}
