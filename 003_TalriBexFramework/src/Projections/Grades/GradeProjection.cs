/*
 * Builds a domain Grade from its conversion model by copying the active flag and description and
 * adding the projected grade items. Any failure is logged with the source record and rethrown with
 * the grade Id appended to the message.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace TalriBex.Framework.Projections.Grades
{
	public static class GradeProjection
	{
		public static Grade RetornaObjetoGrade(this GradeConversao gradeConversao)
		{
			try
			{
				var grade = FluentFactory<GradeFactory>
					.Init()
					.SetarAtivo(gradeConversao.Ativo)
					.SetarDescricao(gradeConversao.Descricao)
					.AdicionarItens(gradeConversao.GradeItens.MorfarCollection())
					.Criar();

				return grade;
			}
			catch (Exception ex)
			{
				ErrorInfo.GerarLog(gradeConversao);
				throw new Exception(String.Format("{0} - Id Grade- {1}", ex.Message, gradeConversao.Id), ex.InnerException);
			}
		}
	}
}
