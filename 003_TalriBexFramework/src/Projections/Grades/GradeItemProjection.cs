/*
 * Converts grade items into domain Items, building each item's column and row as LinhaColuna
 * values from the description and the parsed reference id.
 */
using TalriBex.Framework.Models.Cadastros.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.Grades
{
	public static class GradeItemProjection
	{
		/// <summary>
		/// Both references go through ObjectId.Parse, so an item whose Coluna or Linha reference is
		/// not a valid ObjectId string throws.
		/// </summary>
		static Item Morfar(this GradeItemConversao gradeItemConversao)
		{
			return FluentFactory<ItemFactory>
				.Init()
				.SetarColuna(new LinhaColuna(gradeItemConversao.Coluna.Descricao, ObjectId.Parse(gradeItemConversao.Coluna.LinhaColunaReferencia)))
				.SetarLinha(new LinhaColuna(gradeItemConversao.Linha.Descricao, ObjectId.Parse(gradeItemConversao.Linha.LinhaColunaReferencia)))
				.Criar();
		}

		public static IEnumerable<Item> MorfarCollection(this IEnumerable<GradeItemConversao> gradesItensConversao)
		{
			return gradesItensConversao.Select(Morfar);
		}
	}
}
