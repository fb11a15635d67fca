/*
 * Reads grades from the application service and converts them into Persistent Grade objects keyed
 * by their source Id. It adds such lists through an IRepositoryWrite. Unlike the other Montar
 * services here, saving grades records nothing in InformacaoSalva.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.Grades;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using GradeConversao = TalriBex.Framework.Models.Cadastros.Grades.GradeConversao;

namespace TalriBex.Framework.Services
{
	public class MontarGradeService : IMontarGradeService
	{
		private readonly IGradeAppService _gradeAppService;
		private readonly IRepositoryWrite<Grade> _gradeRepositoryWrite;

		public MontarGradeService(IGradeAppService gradeAppService, IRepositoryWrite<Grade> gradeRepositoryWrite)
		{
			_gradeAppService = gradeAppService;
			_gradeRepositoryWrite = gradeRepositoryWrite;
		}

		private Grade RetornaObjetoGrade(GradeConversao gradeConversao) => gradeConversao.RetornaObjetoGrade();

		public async Task<IEnumerable<Persistent<Grade>>> MontarListaGrades()
		{
			var grades = await _gradeAppService.ObterListaDeGrades();
			var gradesDomain = Enumerable.Empty<Persistent<Grade>>();
			// The Select is materialized with ToList inside the StartNew task, so each
			// RetornaObjetoGrade call runs there. The awaited task sets gradesDomain before it is
			// returned.
			await Task.Factory.StartNew(() =>
			{
				gradesDomain = grades.Select(PreencherObjetoGrade).ToList();
			});
			return gradesDomain;
		}

		public async Task SalvarListaGrades(IEnumerable<Persistent<Grade>> grades)
		{
			// Nothing is written for an empty list.
			if (!grades.Any()) return;

			await _gradeRepositoryWrite.AddAsync(grades.Select(g => g.Obj));
		}

		private Persistent<Grade> PreencherObjetoGrade(GradeConversao gradeConversao) =>
			new Persistent<Grade>(gradeConversao.Id, RetornaObjetoGrade(gradeConversao));
	}
}
