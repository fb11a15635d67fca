/*
 * Extends the IBS/CBS view model for the taxed case with rates, presumed-credit percentages,
 * suspensive-condition credit values and two pick lists. ProjectedAsViewModel fills these from the
 * DTO's ImpostoReformaTributaria, builds the classification and credit-code lists, and selects the
 * items that match the DTO. It then lets the base load its own fields. AtualizarDto copies all of
 * them back, including the selected list items, before delegating to the base. Rate and percentage
 * setters also write straight into Dto, while the suspensive values and lists reach it only
 * through AtualizarDto.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria
{
    public class ImpostoTributadoViewModel : ImpostoIbsCbsViewModel
    {

        public ImpostoTributadoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst)
            : base(dto, cst)
        {
        }

        public decimal AliquotaIbsUf
        {
            get => GetProperty(() => AliquotaIbsUf);
            set => SetProperty(() => AliquotaIbsUf, value, () =>
            {
                Dto.ImpostoReformaTributaria.AliquotaIbsUf = value;
            });
        }

        public decimal AliquotaCbs
        {
            get => GetProperty(() => AliquotaCbs);
            set => SetProperty(() => AliquotaCbs, value, () =>
            {
                Dto.ImpostoReformaTributaria.AliquotaCbs = value;
            });
        }

        public decimal AliquotaIbsMunicipio
        {
            get => GetProperty(() => AliquotaIbsMunicipio);
            set => SetProperty(() => AliquotaIbsMunicipio, value, () =>
            {
                Dto.ImpostoReformaTributaria.AliquotaIbsMunicipio = value;
            });
        }

        public decimal PercentualCreditoPresumidoIbs
        {
            get => GetProperty(() => PercentualCreditoPresumidoIbs);
            set => SetProperty(() => PercentualCreditoPresumidoIbs, value, () =>
            {
                Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            });
        }

        public decimal PercentualCreditoPresumidoCbs
        {
            get => GetProperty(() => PercentualCreditoPresumidoCbs);
            set => SetProperty(() => PercentualCreditoPresumidoCbs, value, () =>
            {
                Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            });
        }

        /// <summary>
        /// Built in ProjectedAsViewModel. Its selected item is what AtualizarDto stores as the
        /// DTO's classification.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get => GetProperty(() => Classificacoes);
            set => SetProperty(() => Classificacoes, value);
        }

        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumidoIbsCbs
        {
            get => GetProperty(() => CodigosCreditoPresumidoIbsCbs);
            set => SetProperty(() => CodigosCreditoPresumidoIbsCbs, value);
        }
        
        /// <summary>
        /// These three setters have no callback, unlike the rate setters. Edits to them reach the
        /// DTO only when AtualizarDto is called.
        /// </summary>
        public decimal ValorCreditoPresumidoIbsCondicaoSuspensiva
        {
            get => GetProperty(() => ValorCreditoPresumidoIbsCondicaoSuspensiva);
            set => SetProperty(() => ValorCreditoPresumidoIbsCondicaoSuspensiva, value);
        }

        public decimal ValorCreditoPresumidoCbsCondicaoSuspensiva
        {
            get => GetProperty(() => ValorCreditoPresumidoCbsCondicaoSuspensiva);
            set => SetProperty(() => ValorCreditoPresumidoCbsCondicaoSuspensiva, value);
        }
        
        public decimal ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva
        {
            get => GetProperty(() => ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva);
            set => SetProperty(() => ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva, value);
        }

        /// <summary>
        /// Runs when the selected classification changes. A rate at zero or below is replaced by a
        /// default, and positive rates are kept. Example: AliquotaIbsUf 0 and AliquotaCbs 0.5
        /// become 0.1 and 0.5.
        /// </summary>
        private void ClassificacoesTributariasOnAlterouItemSelecionadoEvent(object                          sender,
                                                                            ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto
        )
        {
            if (HelperObject.IsNotNull(AliquotaIbsUf) && AliquotaIbsUf <= decimal.Zero)
            {
                AliquotaIbsUf = 0.1m;
            }

            if (HelperObject.IsNotNull(AliquotaCbs) && AliquotaCbs <= decimal.Zero)
            {
                AliquotaCbs = 0.9m;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Rates are loaded before the handler is attached below. Any classification event
            // raised while positioning therefore sees the DTO's rates.
            AliquotaIbsMunicipio = Dto.ImpostoReformaTributaria.AliquotaIbsMunicipio;
            AliquotaIbsUf = Dto.ImpostoReformaTributaria.AliquotaIbsUf;
            AliquotaCbs = Dto.ImpostoReformaTributaria.AliquotaCbs;

            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // The list is always filled from the CST000 classification set, whatever code this
            // instance was created with.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000));
            // The handler is subscribed before Posicionar. If positioning raises the event, a
            // non-positive rate loaded from the DTO is replaced by its default.
            Classificacoes.AlterouItemSelecionadoEvent += ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            // The predicate reads ClassificacaoTributariaIbsCbs.Codigo from the DTO, so that
            // classification must be non-null when the predicate is evaluated.
            Classificacoes.Posicionar((x) => x.Codigo.Equals(Dto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo));

            PercentualCreditoPresumidoIbs = Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.ImpostoReformaTributaria.PercentualCreditoPresumidoCbs;

            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            // Matches by Codigo against the DTO's stored credit code, as for the classification
            // list. That code must also be non-null.
            CodigosCreditoPresumidoIbsCbs.Posicionar((x) => x.Codigo.Equals(Dto.ImpostoReformaTributaria.CodigoCreditoPresumidoIbsCbs.Codigo));
            
            ValorCreditoPresumidoIbsCondicaoSuspensiva = Dto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsCondicaoSuspensiva;
            ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = Dto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
            ValorCreditoPresumidoCbsCondicaoSuspensiva = Dto.ImpostoReformaTributaria.ValorCreditoPresumidoCbsCondicaoSuspensiva;
            
            // Runs last, so the base loads ValorBaseCalculo and IndicadorDeDoacao after the fields
            // above.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other DTO type returns with nothing written.
            if (!(dto is ConhecimentoTransporteEletronicoDto localDto)) return;
            // The ?. operator stores null when ProjectedAsViewModel never built the list.
            localDto.ImpostoReformaTributaria.ClassificacaoTributariaIbsCbs = Classificacoes?.ItemSelecionado;
            localDto.ImpostoReformaTributaria.AliquotaIbsUf = AliquotaIbsUf;
            localDto.ImpostoReformaTributaria.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
            localDto.ImpostoReformaTributaria.AliquotaCbs = AliquotaCbs;
            localDto.ImpostoReformaTributaria.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            localDto.ImpostoReformaTributaria.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            localDto.ImpostoReformaTributaria.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs?.ItemSelecionado;
            localDto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsCondicaoSuspensiva = ValorCreditoPresumidoIbsCondicaoSuspensiva;
            localDto.ImpostoReformaTributaria.ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva = ValorCreditoPresumidoIbsMunicipioCondicaoSuspensiva;
            localDto.ImpostoReformaTributaria.ValorCreditoPresumidoCbsCondicaoSuspensiva = ValorCreditoPresumidoCbsCondicaoSuspensiva;

            // The base then writes the situation code, base value and donation flag onto the same
            // DTO.
            base.AtualizarDto(ref localDto);
        }
    }
}
