/*
 * Edits a percentage record under classifications from the CST210 set, extending the uniform-rate
 * editor. Projection builds and positions that classification list. AtualizarDto stores the IBS UF
 * and CBS rates, the ICMS percentage and the chosen classification before handing the record to
 * the base.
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
    public class ReducaoAliquotaReducaoBaseCalculoViewModel : TributadoIntegralmenteViewModel
    {
        #region Construtores

        public ReducaoAliquotaReducaoBaseCalculoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        #endregion Construtores

        #region Properties

        /// <summary>
        /// Recomputed on each read from the situation set through ComSituacaoTributariaSelecionada.
        /// It is empty when none was given, and the six-digit classification part is blank with no
        /// selection.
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
        /// Base projection runs first, so the inherited editors exist before the list is assigned.
        /// Positioning requires the record to carry a classification.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST210));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        /// <summary>
        /// Returns silently for records that are not a PercentualReformaTributariaDto. The rate
        /// editors must already exist, because their values are read without null checks.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTributadoAliquotaUniformeViewModel = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoTributadoAliquotaUniformeViewModel)) return;
            dtoTributadoAliquotaUniformeViewModel.AliquotaIbsUf = AliquotaIbsUf.Valor;
            dtoTributadoAliquotaUniformeViewModel.AliquotaCbs = AliquotaCbs.Valor;
            dtoTributadoAliquotaUniformeViewModel.Percentual = PercentualIcms.Valor;
            dtoTributadoAliquotaUniformeViewModel.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoTributadoAliquotaUniformeViewModel);
        }

        #endregion Methods
    }
}
