/*
 * Converts a Medicamento entity into a MedicamentoDto for the application layer. Text fields are
 * turned into empty strings when null, and nested values are handed to their own ProjectedAsDto
 * extensions.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{	
	/// <summary>
	/// Classe de projção de entidade Medicamento
	/// </summary>
	public static class MedicamentoProjection
	{		
		/// <summary>
		/// Método de estensão de projeção de Entidade para DTO
		/// </summary>
		/// <param name="medicamento">Entidade a ser projetada</param>
		public static MedicamentoDto ProjectedAsDto(this Medicamento medicamento)
		{
			// HelperObject.IsNull picks the branch: a real entity gets a full projection, and a
			// null one falls through to the null-object DTO.
			if (!HelperObject.IsNull(medicamento))
			{
				// The two price fields are copied as they are. Every string field goes through
				// ToStringEmptyWhenNull, so no string property of the DTO is set to null here.
				return new MedicamentoDto
				{
					Formula = medicamento.Formula.ToStringEmptyWhenNull(),
					ClasseTerapeutica = medicamento.ClasseTerapeutica.ProjectedAsDto(),
					CodigoAbcFarma = medicamento.CodigoAbcFarma.ToStringEmptyWhenNull(),
					CodigoGuiaDaFarmacia = medicamento.CodigoGuiaDaFarmacia.ToStringEmptyWhenNull(),
					RegistroMinisterioSaude = medicamento.RegistroMinisterioSaude.ToStringEmptyWhenNull(),
					TipoMedicamento = medicamento.TipoMedicamento.ProjectedAsDto(),					
					UnidadeMedidaMedicamento = medicamento.UnidadeMedidaMedicamento.ProjectedAsDto(),
					UsoProlongado = medicamento.UsoProlongado.ProjectedAsDto(),
					PrincipioAtivo = medicamento.PrincipioAtivo.ToStringEmptyWhenNull(),
					Laboratorio = medicamento.Laboratorio.ToStringEmptyWhenNull(),
					DenominacaoComumBrasileiraAnvisa = medicamento.DenominacaoComumBrasileiraAnvisa.ProjectedAsDto(),
					PrecoMaximoConsumidor = medicamento.PrecoMaximoConsumidor,
					MotivoIsencaoAnvisa = medicamento.MotivoIsencaoAnvisa.ToStringEmptyWhenNull(),
					PrecoUnitarioApresentacaoReferenciaBolsaFamilia = medicamento.PrecoUnitarioApresentacaoReferenciaBolsaFamilia
				};
			}

			// The result is a MedicamentoDtoNull instance, never null.
			return new MedicamentoDtoNull();
		}
	}
}
