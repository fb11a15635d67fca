/*
 * Restricts the tax-situation item view model's classification list to the CST820 value-object
 * collection and keeps that list in step with the DTO: projection loads it and positions it on the
 * stored code, and AtualizarDto copies the selected item back.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class TributacaoRegimeEspecificoViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public TributacaoRegimeEspecificoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                // Without a SituacaoTributariaDto the property yields an empty string rather than
                // a partial label. ClassificacoesTributarias may still be null here before
                // projection, which the ?. chain tolerates.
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
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST820));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoConvertido))
                return;

            dtoConvertido.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            // The base receives a ref to the local dtoConvertido, not to the caller's variable.
            // Field writes reach the shared DTO object, but a reference reassignment inside the
            // base would not reach the caller.
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
