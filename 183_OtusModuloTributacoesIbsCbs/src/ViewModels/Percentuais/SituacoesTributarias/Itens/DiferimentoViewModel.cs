/*
 * Edits a deferral entry for the CST510 classification set. On top of the inherited rates it adds
 * state, municipal and CBS deferral percentages, the PercentualCreditoPresumido fields and a
 * CreditoPresumido code list, and it writes all of them back in AtualizarDto. Each value goes from
 * its DTO property into a labelled ValorViewModel and back into the same property.
 * ProjectedAsViewModel creates every wrapper and list that AtualizarDto dereferences, so it must
 * run first.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class DiferimentoViewModel : TributadoIntegralmenteViewModel
    {

        /// <summary>
        /// These are plain auto-properties. Reassigning them raises no change notification, and
        /// they stay null until ProjectedAsViewModel runs.
        /// </summary>
        public ValorViewModel PercentualDiferimentoIbs { get; set; }
        public ValorViewModel PercentualDiferimentoCbs { get; set; }
        public ValorViewModel PercentualDiferimentoIbsMunicipio { get; set; }

        public DiferimentoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }


        public override string Informacao => !HelperObject.IsNull(SituacaoTributariaDto) ?
          $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}" : string.Empty;

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Each wrapper is seeded with the DTO's current value and a display label. The two
            // credit fields assigned below are inherited, not declared in this class.
            PercentualDiferimentoIbs = new ValorViewModel(Dto.PercentualDiferimentoIbs, "% Diferimento IBS UF");
            PercentualDiferimentoIbsMunicipio = new ValorViewModel(Dto.PercentualDiferimentoIbsMunicipio, "% Diferimento IBS Município");
            PercentualDiferimentoCbs = new ValorViewModel(Dto.PercentualDiferimentoCbs, "% Diferimento CBS");
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");

            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST510));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // The code list holds the repository's full CodigoCreditoPresumidoIbsCbs set, not a
            // CST-specific subset. Its selection is restored from the DTO's stored code in the
            // same way as the classification.
            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }

            // Copies every wrapper value back, including AliquotaIbsMunicipio and the municipal
            // deferral, before the base writes its own fields onto the same object.
            dtoLocal.AliquotaIbsUf = AliquotaIbsUf.Valor;
            dtoLocal.AliquotaCbs = AliquotaCbs.Valor;
            dtoLocal.PercentualDiferimentoIbs = PercentualDiferimentoIbs.Valor;
            dtoLocal.PercentualDiferimentoCbs = PercentualDiferimentoCbs.Valor;
            dtoLocal.Percentual = PercentualIcms.Valor;
            dtoLocal.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            dtoLocal.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            dtoLocal.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            dtoLocal.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            dtoLocal.AliquotaIbsMunicipio = AliquotaIbsMunicipio.Valor;
            dtoLocal.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio.Valor;
            base.AtualizarDto(ref dtoLocal);
        }
    }
}
