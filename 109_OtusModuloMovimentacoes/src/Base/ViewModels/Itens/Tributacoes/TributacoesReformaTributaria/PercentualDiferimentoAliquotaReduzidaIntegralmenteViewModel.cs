/*
 * Extends the fully taxed percentage view model with deferral percentages and amounts, and
 * rate-reduction percentages, for IBS, municipal IBS and CBS. Each added property keeps its value
 * in the base property store, and the callback given to SetProperty also copies it into Dto.
 * ProjectedAsViewModel loads every field from Dto and builds the
 * ClassificacaoTributariaIbsCbsCST515 classification list and the presumed-credit code list.
 * Totalizar lets the base total first and then pulls in the computed deferral amounts.
 * AtualizarDto writes all fields to a target DTO, zeroing the reversal amounts unless the emission
 * purpose code is 6, and then hands the target to the base.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Atributos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Internals;
using Otus.Modulo.Movimentacoes.Base.Itens.Tributacoes.TributacoesIcms;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualDiferimentoAliquotaReduzidaIntegralmenteViewModel : PercentualTributadoIntegralmenteViewModel
    {
        /// <summary>
        /// The constructor adds no state of its own and passes the DTO and emission purpose
        /// straight to the base. The fields declared here are filled from Dto in
        /// ProjectedAsViewModel.
        /// </summary>
        public PercentualDiferimentoAliquotaReduzidaIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto, finalidadeEmissao)
        {
        }

        /// <summary>
        /// Range accepts 0.00 to 100.00 inclusive, so 100 passes and 100.01 fails with the
        /// PercentualMenorQue100 message. The bounds are strings parsed as decimal because a
        /// decimal constant cannot be an attribute argument.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.PercentualDiferimentoIbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100" ,ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualDiferimentoIbs
        {
            get { return GetProperty(() => PercentualDiferimentoIbs); }
            set
            {
                // The callback passed to SetProperty writes the stored value into Dto, so Dto
                // tracks edits before AtualizarDto runs.
                SetProperty(() => PercentualDiferimentoIbs, value, () =>
                {
                    Dto.PercentualDiferimentoIbs = PercentualDiferimentoIbs;
                });
            }
        }
        /// <summary>
        /// Same inclusive 0 to 100 rule as the IBS deferral percentage. The setter mirrors the
        /// value into Dto.PercentualDiferimentoCbs.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.PercentualDiferimentoCbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualDiferimentoCbs
        {
            get { return GetProperty(() => PercentualDiferimentoCbs); }
            set
            {
                SetProperty(() => PercentualDiferimentoCbs, value, () =>
                {
                    Dto.PercentualDiferimentoCbs = PercentualDiferimentoCbs;
                });
            }
        }

        /// <summary>
        /// Municipal IBS deferral percentage, limited to 0 to 100 and mirrored into Dto like the
        /// other percentages.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.PercentualDiferimentoIbsMunicipio)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualDiferimentoIbsMunicipio
        {
            get { return GetProperty(() => PercentualDiferimentoIbsMunicipio); }
            set
            {
                SetProperty(() => PercentualDiferimentoIbsMunicipio, value, () =>
                {
                    Dto.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio;
                });
            }
        }

        /// <summary>
        /// This is an amount rather than a percentage, so it has no Range limit. Totalizar
        /// refreshes it from the totalled DTO, and the setter callback copies it into Dto.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.ValorDiferimentoIbs)]
        [Currency]
        public decimal ValorDiferimentoIbs
        {
            get { return GetProperty(() => ValorDiferimentoIbs); }
            set
            {
                SetProperty(() => ValorDiferimentoIbs, value, () =>
                {
                    Dto.ValorDiferimentoIbs = ValorDiferimentoIbs;
                });
            }
        }

        /// <summary>
        /// CBS deferral amount, filled by Totalizar and ProjectedAsViewModel and mirrored into Dto
        /// by its setter.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.ValorDiferimentoCbs)]
        [Currency]
        public decimal ValorDiferimentoCbs
        {
            get { return GetProperty(() => ValorDiferimentoCbs); }
            set
            {
                SetProperty(() => ValorDiferimentoCbs, value, () =>
                {
                    Dto.ValorDiferimentoCbs = ValorDiferimentoCbs;
                });
            }
        }

        /// <summary>
        /// Municipal IBS deferral amount, handled the same way as the other two deferral amounts.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.ValorDiferimentoIbsMunicipio)]
        [Currency]
        public decimal ValorDiferimentoIbsMunicipio
        {
            get { return GetProperty(() => ValorDiferimentoIbsMunicipio); }
            set
            {
                SetProperty(() => ValorDiferimentoIbsMunicipio, value, () =>
                {
                    Dto.ValorDiferimentoIbsMunicipio = ValorDiferimentoIbsMunicipio;
                });
            }
        }
        /// <summary>
        /// Rate-reduction percentages also accept 0.00 to 100.00 inclusive. Each setter keeps the
        /// matching Dto field in step.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.PercentualReducaoAliquotaIbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualReducaoAliquotaIbs
        {
            get { return GetProperty(() => PercentualReducaoAliquotaIbs); }
            set
            {
                SetProperty(() => PercentualReducaoAliquotaIbs, value, () =>
                {
                    Dto.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs;
                });
            }
        }

        [LocalizableDisplayName(Globalization.I18N.Name.PercentualReducaoAliquotaIbsMunicipio)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualReducaoAliquotaIbsMunicipio
        {
            get { return GetProperty(() => PercentualReducaoAliquotaIbsMunicipio); }
            set
            {
                SetProperty(() => PercentualReducaoAliquotaIbsMunicipio, value, () =>
                {
                    Dto.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio;
                });
            }
        }

        [LocalizableDisplayName(Globalization.I18N.Name.PercentualReducaoAliquotaCbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualReducaoAliquotaCbs
        {
            get { return GetProperty(() => PercentualReducaoAliquotaCbs); }
            set
            {
                SetProperty(() => PercentualReducaoAliquotaCbs, value, () =>
                {
                    Dto.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs;
                });
            }
        }

        /// <summary>
        /// Recomputes totals for this view model from percentualDto, which must not be null because
        /// its members are read directly.
        /// </summary>
        public override void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
            // Base totals run first, and only then are the three deferral amounts copied. Each
            // assignment goes through its setter, so Dto receives the same values.
            base.Totalizar(percentualDto);
            ValorDiferimentoIbs = percentualDto.ValorDiferimentoIbs;
            ValorDiferimentoIbsMunicipio = percentualDto.ValorDiferimentoIbsMunicipio;
            ValorDiferimentoCbs = percentualDto.ValorDiferimentoCbs;
        }

        /// <summary>
        /// Does not call the base ProjectedAsViewModel. Instead it rebuilds both lists and reads
        /// every field from Dto itself.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // A new list replaces any earlier one on every call. It is filled only from the
            // ClassificacaoTributariaIbsCbsCST515 set.
            Classificacoes = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(MelriRa.Infrastructure.Crosscutting.Projection.ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST515));
            // Selects the item whose Codigo equals the one stored in Dto. The lambda dereferences
            // Dto.ClassificacaoTributariaIbsCbs, so that reference must be set whenever the lambda
            // is evaluated.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            // Fields are copied from Dto one by one. For the properties declared in this class,
            // each setter callback writes the same value back into Dto, so this is a round trip
            // that leaves Dto unchanged.
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;
            PercentualDiferimentoCbs = Dto.PercentualDiferimentoCbs;
            PercentualDiferimentoIbs = Dto.PercentualDiferimentoIbs;
            PercentualDiferimentoIbsMunicipio = Dto.PercentualDiferimentoIbsMunicipio;
            ValorDiferimentoIbs = Dto.ValorDiferimentoIbs;
            ValorDiferimentoIbsMunicipio = Dto.ValorDiferimentoIbsMunicipio;
            ValorDiferimentoCbs = Dto.ValorDiferimentoCbs;
            AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;
            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;
            ValorIbsMunicipio = Dto.ValorIbsMunicipio;
            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;
            ValorCreditoPresumidoIbs = Dto.ValorCreditoPresumidoIbs;
            ValorCreditoPresumidoCbs = Dto.ValorCreditoPresumidoCbs;
            // The presumed-credit code list is rebuilt from the full CodigoCreditoPresumidoIbsCbs
            // set and positioned on Dto's code. That code reference must therefore be set as well.
            CodigosCreditoPresumidoIbsCbs = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(MelriRa.Infrastructure.Crosscutting.Projection.CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
            PercentualReducaoAliquotaIbs = Dto.PercentualReducaoAliquotaIbs;
            PercentualReducaoAliquotaIbsMunicipio = Dto.PercentualReducaoAliquotaIbsMunicipio;
            PercentualReducaoAliquotaCbs = Dto.PercentualReducaoAliquotaCbs;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            // Here the visibility of the reversal amounts depends only on the emission purpose
            // code being 6, not on the selected classification. With any other code, AtualizarDto
            // writes zero for both reversal amounts.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        /// <summary>
        /// Copies the view model state into dto and then lets the base do its own update of the
        /// same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualReformaTributariaDto = dto as PercentualReformaTributariaDto;

            // A target that is not a PercentualReformaTributariaDto, or is null, is left
            // untouched, and the base update is skipped as well.
            if (percentualReformaTributariaDto == null)
            {
                return;
            }
            // The target takes the classification and presumed-credit code from the lists' current
            // selections, not from Dto.
            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.ValorBaseCalculo = ValorBaseCalculo;
            percentualReformaTributariaDto.Percentual = Percentual;
            percentualReformaTributariaDto.AliquotaIbsUf = AliquotaIbsUf;
            percentualReformaTributariaDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs;
            percentualReformaTributariaDto.PercentualDiferimentoIbs = PercentualDiferimentoIbs;
            percentualReformaTributariaDto.PercentualDiferimentoCbs = PercentualDiferimentoCbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            percentualReformaTributariaDto.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio;
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs.ItemSelecionado;
            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;
            percentualReformaTributariaDto.ValorIbsMunicipio = ValorIbsMunicipio;
            percentualReformaTributariaDto.ValorDiferimentoIbs = ValorDiferimentoIbs;
            percentualReformaTributariaDto.ValorDiferimentoIbsMunicipio = ValorDiferimentoIbsMunicipio;
            percentualReformaTributariaDto.ValorDiferimentoCbs = ValorDiferimentoCbs;
            percentualReformaTributariaDto.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs;
            percentualReformaTributariaDto.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio;
            percentualReformaTributariaDto.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // For example, with ValoresEstornarVisiveis false and ValorIbsASerEstornado 12.50, the
            // target receives 0. With it true, the target receives 12.50.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : System.Decimal.Zero;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : System.Decimal.Zero;

            // The base update runs last, so any field it also writes ends with the base's value.
            // It receives the cast local, which refers to the same object as dto.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
