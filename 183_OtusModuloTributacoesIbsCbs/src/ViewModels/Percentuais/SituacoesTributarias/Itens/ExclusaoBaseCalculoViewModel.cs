/*
 * Restricts the tax-situation item view model's classification choices to the CST830 value-object
 * collection. Projection fills the list and positions it from the DTO's current code, the user's
 * selection is shown through Informacao, and AtualizarDto writes that selection into the DTO
 * before the base method runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class ExclusaoBaseCalculoViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public ExclusaoBaseCalculoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                // With a CST present, the text joins the CST code and the selected classification
                // code. The 000 and 000000 formats zero-pad numeric codes, so codes 5 and 5 show
                // as CST 005 - Classificação: 000005. A null selection interpolates as empty text,
                // leaving the classification part blank.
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
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST830));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoConvertido))
                return;

            dtoConvertido.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
