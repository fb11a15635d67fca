/*
 * Loads conversion factors from the application service and wraps each one as a Persistent domain
 * object keyed by its source Id. It later writes such a list through the write repository. After a
 * non-empty save, each saved object's Id is recorded as a string alongside its Identificador in
 * InformacaoSalva, so that mapping exists only once SalvarListaFatoresConversao has completed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.FatoresConversao;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Entities.GeralAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using FatorConversaoConversor = TalriBex.Framework.Models.Cadastros.FatoresConversao.FatorConversao;

namespace TalriBex.Framework.Services
{
	public class MontarFatorConversaoService : IMontarFatorConversaoService
	{
		private readonly IFatorConversaoAppService _fatorConversaoAppService;
		private readonly IRepositoryBaseWrite<FatorConversao> _fatorConversaoRepositoryWrite;

		public MontarFatorConversaoService(IFatorConversaoAppService fatorConversaoAppService,
			IRepositoryBaseWrite<FatorConversao> fatorConversaoRepositoryWrite)
		{
			_fatorConversaoAppService = fatorConversaoAppService;
			_fatorConversaoRepositoryWrite = fatorConversaoRepositoryWrite;
		}

		private FatorConversao RetornaObjetoFatorConversao(FatorConversaoConversor fatorConversao) =>
			fatorConversao.RetornaObjetoFatorConversao();

		public async Task<IEnumerable<Persistent<FatorConversao>>> MontarListaFatoresConversao()
		{
			var fatoresConversao = await _fatorConversaoAppService.ObterListaDeFatoresConversao();
			var fatoresConversaoDomain = Enumerable.Empty<Persistent<FatorConversao>>();
			// ToList forces every conversion to run inside the StartNew task, not lazily when the
			// caller enumerates. The lambda reassigns the captured variable, and awaiting the task
			// before the return makes that list the result. An empty source yields an empty list.
			await Task.Factory.StartNew(() =>
			{
				fatoresConversaoDomain = fatoresConversao.Select(PreencherObjetoFatorConversao).ToList();
			});
			return fatoresConversaoDomain;
		}

		public async Task SalvarListaFatoresConversao(IEnumerable<Persistent<FatorConversao>> fatoresConversao)
		{
			// An empty list skips both the repository write and the InformacaoSalva registration.
			if (!fatoresConversao.Any()) return;

			await _fatorConversaoRepositoryWrite.AddAsync(fatoresConversao.Select(f => f.Obj));

			InformacaoSalva.Init().CarregarFatorConversao(fatoresConversao
				.Select(persistent => new FatorConversaoDb(persistent.Obj.Id.ToString(),
					persistent.Identificador)).ToList());
		}

		private Persistent<FatorConversao> PreencherObjetoFatorConversao(FatorConversaoConversor
			fatorConversao) => new Persistent<FatorConversao>(fatorConversao.Id,
			RetornaObjetoFatorConversao(fatorConversao));
	}
}
