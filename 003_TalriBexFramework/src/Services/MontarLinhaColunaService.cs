/*
 * Converts grade row/column records from the app service into domain LinhaColuna objects and saves
 * them. It also loads them into the shared InformacaoSalva store as LinhaColunaGradeDb records.
 * Reading filters the source by type before projecting on a separate task. Saving writes to the
 * repository first and only then builds the database-model records from the same Persistent list,
 * using the domain Id as text, the Persistent Identificador and the Descricao.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.Framework.Projections.Grades;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarLinhaColunaService : IMontarLinhaColunaGradeService
    {
        private readonly ILinhaColunaGradeAppService _linhaColunaGradeAppService;
        private readonly IRepositoryBaseWrite<LinhaColuna> _linhaColunaRepositoryWrite;

        public MontarLinhaColunaService(ILinhaColunaGradeAppService linhaColunaGradeAppService,
                                            IRepositoryBaseWrite<LinhaColuna> linhaColunaRepositoryWrite)
        {
            _linhaColunaGradeAppService = linhaColunaGradeAppService;
            _linhaColunaRepositoryWrite = linhaColunaRepositoryWrite;
        }

        /// <summary>
        /// Only the conversion's inner LinhaColuna value is passed to Morfar, not the whole
        /// conversion.
        /// </summary>
        private LinhaColuna RetornaObjetoLinhaColuna(LinhaColunaConversao linhaColunaConversao)
            => LinhaColunaProjection.Morfar(linhaColunaConversao.LinhaColuna);

        public async Task<IEnumerable<Persistent<LinhaColuna>>> MontarListaLinhasColunas()
        {
            var linhasColunas = await _linhaColunaGradeAppService.ObterListaLinhasColunas();
            IEnumerable<Persistent<LinhaColuna>> linhasColunasDomain = Enumerable.Empty<Persistent<LinhaColuna>>();

            await Task.Factory.StartNew(() =>
            {
                // Entries whose LinhaColuna fails the
                // Is<Models.Cadastros.Grades.Objects.LinhaColuna>() check are dropped before
                // projection, so the result can be shorter than the source. ToList makes the work
                // run inside this task.
                linhasColunasDomain = linhasColunas.Where(l => l.LinhaColuna.Is<Models.Cadastros.Grades.Objects.LinhaColuna>()).Select(Persistir).ToList();
            });

            return linhasColunasDomain;
        }

        public async Task SalvarListaLinhasColunas(IEnumerable<Persistent<LinhaColuna>> linhasColunas)
        {
            // Empty input returns early, so neither the repository nor InformacaoSalva is touched.
            if (!linhasColunas.Any())
                return;

            // AddAsync is awaited before the InformacaoSalva update, so if it throws, nothing is
            // loaded there.
            await _linhaColunaRepositoryWrite.AddAsync(linhasColunas.Select(l => l.Obj));

            // The input is enumerated again here, after Any and the repository Select, so a
            // deferred sequence would be re-evaluated each time.
            var linhasColunasDb = linhasColunas.Select(persistent => new LinhaColunaGradeDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.Obj.Descricao)).ToList();
            InformacaoSalva.Init().CarregarLinhasColunasGrade(linhasColunasDb);
        }

        private Persistent<LinhaColuna> Persistir(LinhaColunaConversao linhaColunaConversao)
            => new Persistent<LinhaColuna>(linhaColunaConversao.Id, RetornaObjetoLinhaColuna(linhaColunaConversao));
    }
}
