/*
 * Edits one percentage entry whose classification list holds only the items from the repository's
 * CST221 set, and writes the chosen classification back to the DTO. ProjectedAsViewModel must run
 * before AtualizarDto, because it creates the list that AtualizarDto reads.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class AliquotaFixaProporcionalViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public AliquotaFixaProporcionalViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }
        /// <summary>
        /// Because of the null-conditional access, a missing selection renders the classification
        /// part as empty text instead of throwing. When no situation DTO is set, the whole string
        /// is empty.
        /// </summary>
        public override string Informacao => !HelperObject.IsNull(SituacaoTributariaDto) ?
            $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}" : string.Empty;

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST221));
            // Selects the item whose Codigo equals the classification code already stored on the
            // DTO, so a saved record reopens with its stored choice.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }

            dtoLocal.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            // T is inferred as PercentualReformaTributariaDto. The local refers to the caller's
            // object, so property changes made by the base reach the caller, but a reassignment of
            // dtoLocal would not.
            base.AtualizarDto(ref dtoLocal);
        }
    }
}
