/*
 * Edits a percentage record whose classification comes from the CST010 set, with no other fields
 * beyond the base item editor. Projection fills and positions the classification list, and
 * AtualizarDto writes the chosen item back before delegating to the base.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class TributadoAliquotaUniformeViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        #region Construtores

        public TributadoAliquotaUniformeViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Evaluated on every read. It is empty until ComSituacaoTributariaSelecionada sets a
        /// situation, and the classification code is blank with no selection.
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

        #endregion Properties

        #region Methods

        /// <summary>
        /// Assigning through the inherited setter registers the hidden-value clearing. Positioning
        /// needs the record's ClassificacaoTributariaIbsCbs to be non-null.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST010));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        /// <summary>
        /// Has no effect for records of other types. A missing selection is stored as a null
        /// classification.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTributadoAliquotaUniformeViewModel = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoTributadoAliquotaUniformeViewModel)) return;
            dtoTributadoAliquotaUniformeViewModel.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoTributadoAliquotaUniformeViewModel);
        }
        #endregion Methods
    }
}
