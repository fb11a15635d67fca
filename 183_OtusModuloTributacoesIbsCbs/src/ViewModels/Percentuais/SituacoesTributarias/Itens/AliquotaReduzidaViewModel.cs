/*
 * Edits one IBS/CBS percentage record whose classification list holds the CST200 set, on top of
 * the inherited uniform-rate editor. ProjectedAsViewModel wraps the reduction and presumed-credit
 * percentages in ValorViewModel editors, builds a nested TributadoRegularViewModel from
 * PercentualRegular, fills the classification and presumed-credit code lists, and computes Valido.
 * Two handlers keep Valido in step with the nested editor and with the selected classification.
 * AtualizarDto then writes the edits back, choosing between the uniform rates and the nested
 * regular record by the classification's ExibirPercentualRegular flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class AliquotaReduzidaViewModel : TributadoIntegralmenteViewModel
    {
        #region Construtores

        public AliquotaReduzidaViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Built on each read, so the value stored by the inherited setter is not used here. It
        /// stays empty until ComSituacaoTributariaSelecionada supplies a situation. With numeric
        /// codes 1 and 42 it reads "CST 001 - Classificação: 000042".
        /// </summary>
        public override string Informacao
        {
            get
            {
                if (!HelperObject.IsNull(SituacaoTributariaDto))
                    return string.Format("CST {0:000} - Classificação: {1:000000}",
                        SituacaoTributariaDto?.Codigo,ClassificacoesTributarias?.ItemSelecionado?.Codigo);

                return string.Empty;
            }
        }


        public ValorViewModel PercentualReducaoAliquotaIbs { get; set; }
        public ValorViewModel PercentualReducaoAliquotaCbs { get; set; }
        public ValorViewModel PercentualReducaoAliquotaIbsMunicipio { get; set; }

        /// <summary>
        /// Nested editor for the record's PercentualRegular. Its rates are written back only when
        /// the selected classification shows the regular percentage.
        /// </summary>
        public TributadoRegularViewModel TributadoRegularViewModel
        {
            get { return GetProperty(() => TributadoRegularViewModel); }
            set { SetProperty(() => TributadoRegularViewModel, value); }
        }

        public override bool Valid => Valido;

        #endregion Properties

        /// <summary>
        /// Must run before AtualizarDto or Dispose, because both use the lists and the nested
        /// editor created here.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            PercentualReducaoAliquotaIbs = new ValorViewModel(base.Dto.PercentualReducaoAliquotaIbs, "% Redução alíquota IBS UF");
            PercentualReducaoAliquotaIbsMunicipio = new ValorViewModel(base.Dto.PercentualReducaoAliquotaIbsMunicipio, "% Redução alíquota IBS Município");
            PercentualReducaoAliquotaCbs = new ValorViewModel(base.Dto.PercentualReducaoAliquotaCbs, "% Redução alíquota CBS");
            PercentualCreditoPresumidoIbs = new ValorViewModel(base.Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(base.Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");

            TributadoRegularViewModel = new TributadoRegularViewModel(Dto.PercentualRegular);
            TributadoRegularViewModel.ProjectedAsViewModel();
            TributadoRegularViewModel.PropertyChanged += TributadoRegularViewModelOnPropertyChanged;

            // The inherited setter also registers the handler that zeroes hidden values on later
            // selection changes. The change handler is attached before Posicionar, so any
            // selection event that Posicionar raises reaches both handlers. The record must carry
            // a non-null ClassificacaoTributariaIbsCbs.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST200));
            ClassificacoesTributarias.AlterouItemSelecionadoEvent += ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));

            // If the selected classification has ExibirPercentualRegular set, Valido takes the
            // nested editor's CstInformado, or true when that editor is null. Otherwise it is
            // true, including when nothing is selected.
            Valido = (ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular == true) ? ((ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular ?? true) ? TributadoRegularViewModel?.CstInformado ?? true : false) : true;
        }

        /// <summary>
        /// Reacts only when the nested editor announces Valido. It then sets this editor's Valido
        /// to true and notifies both Valido and Valid.
        /// </summary>
        private void TributadoRegularViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Valido))) return;

            Valido = true;
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Applies the same rule as ProjectedAsViewModel to the newly selected classification,
        /// which is dereferenced directly. For example, a classification with
        /// ExibirPercentualRegular false makes Valido true whatever the nested editor holds.
        /// </summary>
        private void ClassificacoesTributariasOnAlterouItemSelecionadoEvent(object sender, ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            Valido = (classificacaoTributariaIbsCbsDto.ExibirPercentualRegular) ? (classificacaoTributariaIbsCbsDto.ExibirPercentualRegular) ? TributadoRegularViewModel?.CstInformado ?? true : false : true;
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// When the classification shows the regular percentage, this editor's own IBS UF and
        /// municipality rates are hidden. Otherwise, or with nothing selected, the nested editor's
        /// three rates are hidden instead.
        /// </summary>
        protected override IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            ValorViewModel[] valoresEscondidos = ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular ?? false
                ? new[] { AliquotaIbsUf, AliquotaIbsMunicipio }
                : new[] { TributadoRegularViewModel?.AliquotaIbsUf, TributadoRegularViewModel?.AliquotaIbsMunicipio, TributadoRegularViewModel?.AliquotaCbs };

            return base.ObterValoresEscondidos().Concat(valoresEscondidos);
        }

        /// <summary>
        /// Does nothing unless the record is a PercentualReformaTributariaDto. A classification
        /// must be selected, because ItemSelecionado is read without a null check.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAliquotaReduzidaViewModel = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoAliquotaReduzidaViewModel)) return;

            dtoAliquotaReduzidaViewModel.Percentual = PercentualIcms.Valor;

            // With ExibirPercentualRegular set, the uniform rates are stored as zero and the
            // actual rates go into the nested regular record.
            dtoAliquotaReduzidaViewModel.AliquotaIbsUf = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? decimal.Zero : AliquotaIbsUf.Valor;
            dtoAliquotaReduzidaViewModel.AliquotaCbs = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? decimal.Zero : AliquotaCbs.Valor;
            dtoAliquotaReduzidaViewModel.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs.Valor;
            dtoAliquotaReduzidaViewModel.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs.Valor;

            dtoAliquotaReduzidaViewModel.Percentual = PercentualIcms.Valor;
            dtoAliquotaReduzidaViewModel.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            dtoAliquotaReduzidaViewModel.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            dtoAliquotaReduzidaViewModel.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            dtoAliquotaReduzidaViewModel.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            dtoAliquotaReduzidaViewModel.AliquotaIbsMunicipio = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? decimal.Zero : AliquotaIbsMunicipio.Valor;
            dtoAliquotaReduzidaViewModel.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio.Valor;
            // A PercentualRegularDtoNull replaces the nested record whenever the classification
            // does not show the regular percentage.
            dtoAliquotaReduzidaViewModel.PercentualRegular = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? TributadoRegularViewModel?.ObterDto() : new PercentualRegularDtoNull();

            // Passing the local by ref binds T to PercentualReformaTributariaDto. It refers to the
            // caller's object, so writes made by the base land there too.
            base.AtualizarDto(ref dtoAliquotaReduzidaViewModel);
        }

        /// <summary>
        /// Requires ProjectedAsViewModel to have run, since the list and the nested editor are
        /// dereferenced here.
        /// </summary>
        public override void Dispose()
        {
            ClassificacoesTributarias.AlterouItemSelecionadoEvent -= ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            TributadoRegularViewModel.PropertyChanged -= TributadoRegularViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
