/*
 * Loads professions from the app service and converts each into a Profissao domain object, wrapped
 * in Persistent with its source Id. Such lists are written back through the write repository.
 * MontarListaProfissoes produces a list and SalvarListaProfissoes consumes one. After the
 * repository write finishes, the same professions are also handed to the shared InformacaoSalva
 * store as ProfissaoDb records.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Projections.Profissoes;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarProfissaoService : IMontarProfissaoService
    {
        private readonly IProfissaoAppService _profissaoAppService;
        private readonly IRepositoryWrite<Profissao> _profissaoRepositoryWrite;

        public MontarProfissaoService(IProfissaoAppService profissaoAppService,
                                      IRepositoryWrite<Profissao> profissaoRepositoryWrite)
        {
            _profissaoAppService = profissaoAppService;
            _profissaoRepositoryWrite = profissaoRepositoryWrite;
        }

        /// <summary>
        /// Hands the whole conversion to ProfissaoProjection, so the Select in
        /// MontarListaProfissoes makes one call per item.
        /// </summary>
        private Profissao RetornaObjetoPessoaDto(ProfissaoConversao profissaoConversao)
        {
            var profissao = ProfissaoProjection.RetornaObjetoProfissao(profissaoConversao);

            return profissao;
        }

        public async Task<IEnumerable<Persistent<Profissao>>> MontarListaProfissoes()
        {
            var profissoes = await _profissaoAppService.ObterListaDeProfissoes();
            var profissoesDomain = Enumerable.Empty<Persistent<Profissao>>();

            // The conversion runs inside a started task that assigns the captured local. ToList
            // forces every item to be projected there rather than lazily when the caller
            // enumerates the result.
            await Task.Factory.StartNew(() =>
            {
                profissoesDomain = profissoes.Select(p => new Persistent<Profissao>(p.Id,
                                                                                    RetornaObjetoPessoaDto(p))).ToList();
            });

            return profissoesDomain;
        }

        public async Task SalvarListaProfissoes(IEnumerable<Persistent<Profissao>> profissoes)
        {
            // An empty input returns before touching either the repository or the shared store.
            if (!profissoes.Any()) return;

            await _profissaoRepositoryWrite.AddAsync(profissoes.Select(p => p.Obj));

            // This is reached only after AddAsync completes, so a failed write leaves
            // InformacaoSalva unchanged. Each record carries the domain Id as a string together
            // with the Persistent identifier, date, version, active flag and description.
            InformacaoSalva.Init().CarregarProfissao(profissoes.Select(persistent => new ProfissaoDb(persistent.Obj.Id.ToString(),
                                                                                                     persistent.Identificador,
                                                                                                     persistent.Obj.DataInclusao,
                                                                                                     persistent.Obj.Versao,
                                                                                                     persistent.Obj.Ativo,
                                                                                                     persistent.Obj.Descricao)).ToList());
        }
    }
}
