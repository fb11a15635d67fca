using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.Framework.Projections.OperacoesFiscais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarOperacaoFiscalService : IMontarOperacaoFiscalService
    {
        private readonly IOperacaoFiscalAppService _operacaoFiscalAppService;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;

        public MontarOperacaoFiscalService(IOperacaoFiscalAppService operacaoFiscalAppService,
                                           IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                           IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite)
        {
            _operacaoFiscalAppService = operacaoFiscalAppService;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
        }

        private void InicializarDados()
        {
            InformacaoPadrao.Init().CarregarCfops();
        }

        private OperacaoFiscal RetornaObjetoOperacaoFiscal(OperacaoFiscalConversao operacaoFiscalConversao)
        {
            return OperacaoFiscalProjection.RetornaObjetoOperacaoFiscal(operacaoFiscalConversao);
        }

        public async Task<IEnumerable<Persistent<OperacaoFiscal>>> MontarListaOperacoesFiscais()
        {
            IEnumerable<Persistent<OperacaoFiscal>> operacoesFiscaisDomain;

            // The Cfop data has to be loaded before any conversion starts, because every record
            // converted below goes through RetornaObjetoOperacaoFiscal.
            InicializarDados();
            IEnumerable<OperacaoFiscalConversao> operacoesFiscais = await _operacaoFiscalAppService.ObterListaDeOperacoesFiscais();

            operacoesFiscaisDomain = Enumerable.Empty<Persistent<OperacaoFiscal>>();

            // The list is built with ToList inside the task, so every conversion finishes before
            // the method returns.
            await Task.Factory.StartNew(() => operacoesFiscaisDomain = (from o in operacoesFiscais
                                                                        select new Persistent<OperacaoFiscal>(o.Id,
                                                                                                              RetornaObjetoOperacaoFiscal(o))).ToList());

            return operacoesFiscaisDomain;
        }

        public async Task SalvarListaOperacoesFiscais(IEnumerable<Persistent<OperacaoFiscal>> operacoesFiscais)
        {
            // An empty input returns before the repository is read.
            if (!operacoesFiscais.Any())
            {
                return;
            }

            // One read of every active record, keyed by Cfop.Codigo, so each incoming item is
            // checked by lookup rather than by a query of its own. A lookup returns an empty
            // sequence for a missing key, so codes with no active record need no special case.
            ILookup<int, OperacaoFiscal> operacoesFiscaisPadroes = _operacaoFiscalRepositoryRead.Find(new DirectSpecification<OperacaoFiscal>(o => o.Ativo)).ToLookup(o => o.Cfop.Codigo);

            // Filter against the active records read before this call, matched by Cfop.Codigo. Two
            // incoming records with the same code that has no active record are both kept, because
            // the lookup is never updated inside the loop.
            List<OperacaoFiscal> operacoesFiscaisSalvar = operacoesFiscais.Where(o => !operacoesFiscaisPadroes[o.Obj.Cfop.Codigo].Any()).Select(o => o.Obj).ToListEmptyWhenNull();

            // AddAsync is skipped when every code already has an active record.
            if (operacoesFiscaisSalvar.Any())
            {
                await _operacaoFiscalRepositoryWrite.AddAsync(operacoesFiscaisSalvar);
            }
        }
    }
}
