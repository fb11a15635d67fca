/*
 * Edits a percentage record whose only specific data is a classification picked from the CST400
 * set. The inherited projection runs first, then the list is built and positioned on the record's
 * classification, and AtualizarDto writes the selection back before the base copies the rest.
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
    public class IsencaoViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        #region Construtores

        public IsencaoViewModel(PercentualReformaTributariaDto dto)
            : base(dto)
        {
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Computed on every read. It is empty until ComSituacaoTributariaSelecionada supplies a
        /// situation. The classification code is blank while nothing is selected.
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

        #region ViewModelBase

        /// <summary>
        /// Assigning the list through the inherited setter hooks the hidden-value clearing.
        /// Posicionar needs a non-null ClassificacaoTributariaIbsCbs on the record.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST400));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        /// <summary>
        /// Ignores records of any other type. When nothing is selected, a null classification is
        /// written.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoIsencaoViewModel = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoIsencaoViewModel)) return;

            dtoIsencaoViewModel.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoIsencaoViewModel);
        }

        #endregion ViewModelBase
    }
}
