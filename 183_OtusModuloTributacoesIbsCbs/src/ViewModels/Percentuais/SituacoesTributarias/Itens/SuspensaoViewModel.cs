/*
 * Edits a suspension entry for the CST550 classification set and embeds a
 * TributadoRegularViewModel for the DTO's PercentualRegular. The selected classification's
 * ExibirPercentualRegular flag drives validity, which rate fields count as hidden, and what
 * AtualizarDto writes. Selection changes and the nested view model's Valido change come in through
 * event handlers that re-raise Valido and Valid. ProjectedAsViewModel must run before AtualizarDto
 * or Dispose, because it creates the list and nested view model they dereference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using NClone;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class SuspensaoViewModel : TributadoIntegralmenteViewModel
    {
        public SuspensaoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }
        public override string Informacao => !HelperObject.IsNull(SituacaoTributariaDto) ?
            $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}" : string.Empty;

        public TributadoRegularViewModel TributadoRegularViewModel
        {
            get => GetProperty(() => TributadoRegularViewModel);
            set => SetProperty(() => TributadoRegularViewModel, value);
        }

        public override bool Valid => Valido;

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");
            // The nested view model is built and projected before the classification handling
            // below, because AlterouClassificacaoTributaria and the Valido expression both read
            // its CstInformado.
            TributadoRegularViewModel = new TributadoRegularViewModel(Dto.PercentualRegular);
            TributadoRegularViewModel.ProjectedAsViewModel();
            TributadoRegularViewModel.PropertyChanged += TributadoRegularViewModelOnPropertyChanged;
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST550));
            // Subscribing before Posicionar lets any selection change raised by positioning reach
            // the handler. The direct call below evaluates Valido for the DTO's classification
            // either way.
            ClassificacoesTributarias.AlterouItemSelecionadoEvent += ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(this.Dto.ClassificacaoTributariaIbsCbs.Codigo));
            AlterouClassificacaoTributaria(this.Dto.ClassificacaoTributariaIbsCbs);
            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(this.Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
            // This assignment overrides what AlterouClassificacaoTributaria set. When the
            // selection's ExibirPercentualRegular is true, the inner ?? is also true, so the
            // result is the nested CstInformado. Any other selection, or none, gives true.
            // Example: flag true and CstInformado false gives false; flag false gives true.
            Valido = ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular == true 
                ? ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular ?? true ? TributadoRegularViewModel?.CstInformado ?? true : false
                : true;
        }

        private void TributadoRegularViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only the nested property named Valido is relayed. Any change to it sets this Valido
            // to true, whatever the nested value is, and raises both Valido and Valid.
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Valido)))
            {
                return;
            }
            Valido = true;
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Valid);
        }

        private void ClassificacoesTributariasOnAlterouItemSelecionadoEvent(object sender, ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            AlterouClassificacaoTributaria(classificacaoTributariaIbsCbsDto);
        }
        private void AlterouClassificacaoTributaria(ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            // Null or the ClassificacaoTributariaIbsCbsDtoNull object returns early, leaving
            // Valido unchanged and raising nothing.
            if (HelperObject.IsNull(classificacaoTributariaIbsCbsDto) || classificacaoTributariaIbsCbsDto.Is<ClassificacaoTributariaIbsCbsDtoNull>())
            {
                return;
            }

            if (classificacaoTributariaIbsCbsDto.ExibirPercentualRegular)
            {
                // The inner condition is always true on this branch. Valido is therefore true only
                // when the nested view model exists and its CstInformado is true.
                Valido = classificacaoTributariaIbsCbsDto.ExibirPercentualRegular ?
                    TributadoRegularViewModel?.CstInformado == true
                    : false;
            }
            else
            {
                Valido = true;
            }

            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Valid);
        }

        protected override IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            // When the regular percentage is shown, this class's own AliquotaIbsUf and
            // AliquotaIbsMunicipio are hidden. Otherwise the nested view model's three rates are
            // hidden. Either set is appended to the base's hidden values.
            var valores = ClassificacoesTributarias.ItemSelecionado?.ExibirPercentualRegular ?? false
                              ? new[]
                              {
                                  AliquotaIbsUf,
                                  AliquotaIbsMunicipio
                              }
                              : new[]
                              {
                                  TributadoRegularViewModel?.AliquotaIbsUf,
                                  TributadoRegularViewModel?.AliquotaIbsMunicipio,
                                  TributadoRegularViewModel?.AliquotaCbs
                              };
            return base.ObterValoresEscondidos().Concat(valores);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }
            dtoLocal.Percentual = PercentualIcms.Valor;
            // ItemSelecionado is dereferenced without a check, so a selection must exist. With the
            // regular percentage shown, the own IBS UF, CBS and municipal rates are written as 0
            // and PercentualRegular takes the nested DTO. Otherwise the own rates are written and
            // PercentualRegular becomes a PercentualRegularDtoNull.
            dtoLocal.AliquotaIbsUf = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? 0 : AliquotaIbsUf.Valor;
            dtoLocal.AliquotaCbs = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? 0 : AliquotaCbs.Valor;
            dtoLocal.Percentual = PercentualIcms.Valor;
            dtoLocal.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            dtoLocal.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            dtoLocal.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            dtoLocal.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            dtoLocal.AliquotaIbsMunicipio = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? 0 : AliquotaIbsMunicipio.Valor;
            dtoLocal.PercentualRegular = ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? TributadoRegularViewModel?.ObterDto() : new PercentualRegularDtoNull();
            base.AtualizarDto(ref dtoLocal);
        }

        public override void Dispose()
        {
            // Removes both handlers added in ProjectedAsViewModel before the base disposes, so
            // neither the list nor the nested view model keeps a reference to this instance.
            ClassificacoesTributarias.AlterouItemSelecionadoEvent -= ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            TributadoRegularViewModel.PropertyChanged -= TributadoRegularViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
