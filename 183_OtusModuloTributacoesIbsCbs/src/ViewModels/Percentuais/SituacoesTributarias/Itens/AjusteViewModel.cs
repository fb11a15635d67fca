/*
 * Specialises the tax-situation item view model so its classification list holds only the entries
 * of the CST811 value-object collection. ProjectedAsViewModel runs the base projection, fills that
 * list and positions it on the DTO's stored classification. AtualizarDto later copies the selected
 * item back into a PercentualReformaTributariaDto before delegating to the base. Informacao reads
 * the same selection for display, so it reflects edits made between those two calls.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class AjusteViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public AjusteViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                if (!HelperObject.IsNull(SituacaoTributariaDto))
                    return
                        $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";
                return string.Empty;
            }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST811));
            // Dto.ClassificacaoTributariaIbsCbs is dereferenced inside the predicate, so it must
            // be non-null when projection runs or this throws.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Anything that is not a PercentualReformaTributariaDto becomes null under as, and the
            // method then returns without touching it or calling the base.
            var dtoConvertido = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoConvertido))
                return;

            dtoConvertido.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
