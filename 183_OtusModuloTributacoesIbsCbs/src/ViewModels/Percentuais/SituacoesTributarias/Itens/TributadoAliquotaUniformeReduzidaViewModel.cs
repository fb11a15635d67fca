/*
 * Edits a percentage record whose classification comes from the CST011 set and adds nothing else
 * to the base item editor. Projection fills the list and positions it on the record's
 * classification, and AtualizarDto writes the selection back before the base copies the remaining
 * fields.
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
    public class TributadoAliquotaUniformeReduzidaViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        #region Construtores

        public TributadoAliquotaUniformeReduzidaViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Computed per read; it yields empty text until a situation is supplied through
        /// ComSituacaoTributariaSelecionada.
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
        /// The list goes through the inherited setter, which attaches the clearing handler.
        /// Posicionar requires a non-null classification on the record.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST011));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        /// <summary>
        /// Skips records of other types. With no selection, a null classification is stored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTributadoAliquotaUniformeReduzidaViewModel = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoTributadoAliquotaUniformeReduzidaViewModel)) return;
            dtoTributadoAliquotaUniformeReduzidaViewModel.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoTributadoAliquotaUniformeReduzidaViewModel);
        }

        #endregion Methods
    }
}
