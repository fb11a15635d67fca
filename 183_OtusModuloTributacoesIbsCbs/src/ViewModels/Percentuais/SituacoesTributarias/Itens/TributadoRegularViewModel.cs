/*
 * Edits the regular IBS/CBS rates that are kept in a PercentualRegularDto, along with the chosen
 * CST and classification. ProjectedAsViewModel loads the CST, the classification list and three
 * rate wrappers from the DTO. Picking a CST through the selection command replaces the CST and
 * rebuilds the classification list. ObterClassificacao maps each CST code to its set of
 * classifications. ObterDto then builds a new DTO from the current screen state and does not
 * modify Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
	public class TributadoRegularViewModel : ViewModelDtoBase<PercentualRegularDto>
	{
		public TributadoRegularViewModel(PercentualRegularDto dto) : base(dto)
		{
		}

		#region Propriedade controle ecrã

		/// <summary>
		/// The description is null whenever no CST is set, which makes this required field fail
		/// validation until one is chosen.
		/// </summary>
		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST' é obrigatório.")]
		public string SituacaoTributariaDescricao =>
			!HelperObject.IsNull(SituacaoTributaria) ? SituacaoTributaria.ToText : null;

		/// <summary>
		/// A new parameter is built on each read, and its callback runs with the CST picked in
		/// "CSTIBSCBSListaView".
		/// </summary>
		public ISelecaoCommandParameter CSTIBSCBSCommandParameter =>
			new SelecaoCommandParameter<CSTIBSCBSDto>("CSTIBSCBSListaView", situacaoTributaria =>
			{
				// This assignment must come first, because both CstInformado and
				// ObterClassificacao read the new value.
				SituacaoTributaria = situacaoTributaria;
				CstInformado = HelperObject.IsExactlyObject<CSTIBSCBSDto>(SituacaoTributaria);
                // The choices are replaced to match the new CST. The selection still targets the
                // code saved in the original DTO, so it only sticks if that code exists in the new
                // set.
                ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
                ClassificacoesTributarias.Adicionar(ObterClassificacao());
                ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaRegularIbsCbs.Codigo));
            }, true);

		public SituacaoTributariaReformaTributariaDto SituacaoTributaria
		{
			get => GetProperty(() => SituacaoTributaria);
			// Raising these notifications makes bindings refresh the description and the validity
			// state whenever the CST changes.
			set => SetProperty(() => SituacaoTributaria, value, () =>
			{
				RaisePropertyChanged(() => SituacaoTributariaDescricao);
				RaisePropertyChanged(() => Valido);
			});
		}

		public Lista<ClassificacaoTributariaIbsCbsDto> ClassificacoesTributarias
		{
			get => GetProperty(() => ClassificacoesTributarias);
			set => SetProperty(() => ClassificacoesTributarias, value);
		}

		public bool CstInformado
		{
			get => GetProperty(() => CstInformado);
			set => SetProperty(() => CstInformado, value);
		}

		#endregion Propriedade controle ecrã


		public ValorViewModel AliquotaIbsUf { get; set; }

        public ValorViewModel AliquotaIbsMunicipio { get; set; }

		public ValorViewModel AliquotaCbs { get; set; }

		public override void ProjectedAsViewModel()
		{
			#region Propriedade controle ecrã

			// A CSTIBSCBSDtoNull in the DTO becomes null here. The description is then null, and
			// ObterClassificacao falls back to its default set.
			SituacaoTributaria = HelperObject.Is<CSTIBSCBSDtoNull>(Dto.SituacaoTributariaRegularIbsCbs) ? null : Dto.SituacaoTributariaRegularIbsCbs;
			// This runs after SituacaoTributaria is set, because ObterClassificacao picks the set
			// from that code.
			ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
			ClassificacoesTributarias.Adicionar(ObterClassificacao());
			ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaRegularIbsCbs.Codigo));
			CstInformado = HelperObject.IsExactlyObject<CSTIBSCBSDto>(SituacaoTributaria);

			#endregion Propriedade controle ecrã


			// The rate wrappers exist only after projection, so ObterDto fails with a null
			// reference if it is called before ProjectedAsViewModel.
			AliquotaIbsUf = new ValorViewModel(Dto.AliquotaIbsUf, "Alíquota IBS UF Regular");
            AliquotaIbsMunicipio = new ValorViewModel(Dto.AliquotaIbsMunicipio, "Alíquota IBS Mun. Regular");
			AliquotaCbs = new ValorViewModel(Dto.AliquotaCbs, "Alíquota CBS Regular");
		}

		#region Preparação do Dto

		public PercentualRegularDto ObterDto()
		{
			// SituacaoTributaria may be null here when no CST is chosen, and the classification is
			// whatever the list currently has selected.
			return new PercentualRegularDto
			{
				AliquotaCbs = AliquotaCbs.Valor, AliquotaIbsUf = AliquotaIbsUf.Valor, AliquotaIbsMunicipio = AliquotaIbsMunicipio.Valor, SituacaoTributariaRegularIbsCbs = SituacaoTributaria, ClassificacaoTributariaRegularIbsCbs = ClassificacoesTributarias.ItemSelecionado
			};
		}

		#endregion

		/// <summary>
		/// Switches on the nullable CST code. Leading zeros in C# integer literals do not mean
		/// octal, so 010 matches 10 and 011 matches 11. For example, code 11 yields the CST011 set,
		/// while code 999 or no CST at all falls through to the default.
		/// </summary>
		public IEnumerable<ClassificacaoTributariaIbsCbsDto> ObterClassificacao()
		{
            switch (SituacaoTributaria?.Codigo)
            {
                case 010:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST010);
                case 011:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST011);
                case 200:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST200);
                case 210:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST210);
                case 220:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST220);
                case 221:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST221);
                case 222:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST222);
                case 400:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST400);
                case 410:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST410);
                case 510:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST510);
                case 515:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST515);
                case 550:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST550);
                case 620:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST620);
                case 800:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST800);
                case 810:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST810);
                case 811:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST811);
                case 820:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST820);
                case 830:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST830);
                // Covers a null CST and every code not listed above, returning the CST000 set.
                default:
					return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000);
			}
        }
	}
}
