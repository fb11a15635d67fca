/*
 * Wraps a PercentualReformaTributariaDto as an editable item with selection lists and percentage
 * values. ProjectedAsViewModel builds a classification list from the CST 810 set, the
 * presumed-credit codes and the pairs from TipoClassificacaoCalculoCreditoPresumido, and positions
 * each list on the value already saved in Dto. It also wraps the IBS and CBS presumed-credit
 * percentages. AtualizarDto later copies the current selections and values back into a DTO, so
 * projection has to run before it.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class AjusteIbsNaZfmViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public AjusteIbsNaZfmViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
            
        }

        /// <summary>
        /// Returns empty text until SituacaoTributariaDto is set. The :000 and :000000 formats
        /// zero-pad numeric codes: CST 810 with classification 1 reads "CST 810 - Classificação:
        /// 000001".
        /// </summary>
        public override string Informacao
        {
            get
            {
                if (!HelperObject.IsNull(SituacaoTributariaDto))
                    return $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";

                return string.Empty;
            }
        }

        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumido
        {
            get { return (GetProperty(() => CodigosCreditoPresumido)); }
            // The new value is stored first, so LimparValoresEscondidosAoAlterarSelecao works on
            // the list just assigned.
            set
            {
                SetProperty(() => CodigosCreditoPresumido, value);
                LimparValoresEscondidosAoAlterarSelecao(value);
            }
        }

        public ValorViewModel PercentualCreditoPresumidoIbs { get; set; }
        
        public ValorViewModel PercentualCreditoPresumidoCbs { get; set; }

        public Lista<KeyValuePair<string, TipoClassificacaoCalculoCreditoPresumido>> TiposClassificacaoCalculoCreditoPresumido { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // Only the CST 810 classifications are offered, and the selection lands on the code
            // saved in Dto.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar
            (
                ClassificacaoTributariaProjection.ProjectedAsCollectionDto
                (
                    ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST810
                )
            );
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // Both percentage wrappers are created before CodigosCreditoPresumido is assigned.
            // That assignment runs the setter's clearing step, and ObterValoresEscondidos reads
            // these two values.
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");


            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");


            // Assigning the new list runs the setter while the list is still empty. The codes are
            // added and positioned only after that.
            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar
            (
                CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto
                (
                    CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs
                )
            );
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));

            TiposClassificacaoCalculoCreditoPresumido = new Lista<KeyValuePair<string, TipoClassificacaoCalculoCreditoPresumido>>();
            TiposClassificacaoCalculoCreditoPresumido.Adicionar
            (
                HelperEnum.ObterParDeValores<TipoClassificacaoCalculoCreditoPresumido>()
            );
            // The enum values are matched through their int casts, so the item whose Value equals
            // the saved type is selected.
            TiposClassificacaoCalculoCreditoPresumido.Posicionar(x => (int)x.Value == (int)Dto.TipoClassificacaoCalculoCreditoPresumido);
        }

        protected override IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            // Passes the code list and both percentages to ObterCreditoPresumidoEscondido, and its
            // result becomes this item's hidden values.
            return ObterCreditoPresumidoEscondido(CodigosCreditoPresumido, PercentualCreditoPresumidoIbs, PercentualCreditoPresumidoCbs);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a PercentualReformaTributariaDto is left unchanged, and the base
            // update is skipped as well.
            PercentualReformaTributariaDto percentual = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(percentual))
            {
                return;
            }

            // Each field takes the current selection or value from lists and wrappers that exist
            // only after ProjectedAsViewModel has run.
            percentual.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            percentual.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            percentual.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            percentual.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            percentual.TipoClassificacaoCalculoCreditoPresumido = TiposClassificacaoCalculoCreditoPresumido.ItemSelecionado.Value;

            // The base update receives the typed local variable, so it works on the same object
            // after the cast.
            base.AtualizarDto(ref percentual);
        }
    }
}
