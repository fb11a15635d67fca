/*
 * Maps a framework LinhaColuna to the domain one through its fluent factory, taking the Id from
 * LinhaColunaReferencia along with the description.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Grades.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;

namespace TalriBex.Framework.Projections.Grades
{
	public static class LinhaColunaProjection
	{
		public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades.LinhaColuna Morfar(this TalriBex.Framework.Models.Cadastros.Grades.Objects.LinhaColuna linhaColuna)
		{
			// A LinhaColunaNull yields null, so callers get no domain object for an absent row or
			// column.
			return linhaColuna.Is<LinhaColunaNull>() ? null :
				FluentFactory<LinhaColunaFactory>.Init()
				.SetarId(linhaColuna.LinhaColunaReferencia)
				.SetarDescricao(linhaColuna.Descricao)
				.Criar();
		}
	}
}
