/*
 * Builds Persistent<TabelaPreco> wrappers from converted price-table records and saves them.
 * Before each build, InicializarDados calls InformacaoSalva and InformacaoPadrao. After that, the
 * records are fetched through ITabelaPrecoAppService and converted on a background task using
 * TabelaPrecoProjection. Saving adds the entities through the write repository, then passes
 * TabelaPrecoDb rows to InformacaoSalva's CarregarTabelaPreco.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.TabelasPreco;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarTabelaPrecoService : IMontarTabelaPrecoService
    {
        private readonly ITabelaPrecoAppService _tabelaPrecoAppService;
        private readonly IRepositoryWrite<TabelaPreco> _tabelaPrecoRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MontarTabelaPrecoService(ITabelaPrecoAppService tabelaPrecoAppService, IRepositoryWrite<TabelaPreco> tabelaPrecoRepositoryWrite, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _tabelaPrecoAppService = tabelaPrecoAppService;
            _tabelaPrecoRepositoryWrite = tabelaPrecoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Runs at the start of every MontarListaTabelasPreco call, before the fetch. It calls
        /// RecarregarProdutoServicoEmpresa with true, false, false. It then has InformacaoPadrao
        /// load companies, and the person read repository must be set through SetarRepository
        /// before CarregarEmpresas.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoSalva.Init().RecarregarProdutoServicoEmpresa(true, false, false);
            InformacaoPadrao.Init().SetarRepository(_pessoaRepositoryRead).CarregarEmpresas();
        }

        private TabelaPreco RetornaObjetoTabelaPreco(Models.Cadastros.TabelasDePrecos.TabelaDePrecoConversao tabelaDePrecoConversao)
        {
            return TabelaPrecoProjection.RetornaObjetoTabelaPreco(tabelaDePrecoConversao);
        }

        public async Task<IEnumerable<Persistent<TabelaPreco>>> MontarListaTabelasPreco()
        {
            InicializarDados();

            IEnumerable<Models.Cadastros.TabelasDePrecos.TabelaDePrecoConversao> tabelasPreco;
            IEnumerable<Persistent<TabelaPreco>> tabelasPrecoDomain = Enumerable.Empty<Persistent<TabelaPreco>>();
            tabelasPreco = await _tabelaPrecoAppService.ObterListaTabelasDePreco();

            // ToList keeps every conversion inside the awaited task, so the returned list is
            // complete.
            await Task.Factory.StartNew(() =>
            {
                tabelasPrecoDomain = tabelasPreco.Select(RetornaTabelaPreco).ToList();
            });

            return tabelasPrecoDomain;
        }

        public async Task SalvarListaTabelasPreco(IEnumerable<Persistent<TabelaPreco>> tabelasPreco)
        {
            // Empty input returns before any write, and null input makes Any throw.
            if (!tabelasPreco.Any()) return;

            await _tabelaPrecoRepositoryWrite.AddAsync(tabelasPreco.Select(p => p.Obj));

            // This runs only after AddAsync completes. Each TabelaPrecoDb row holds the entity Id
            // as a string, the wrapper's Identificador and the entity's Descricao.
            InformacaoSalva.Init().CarregarTabelaPreco(tabelasPreco.Select(persistent => new TabelaPrecoDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.Obj.Descricao)).ToList());
        }

        private Persistent<TabelaPreco> RetornaTabelaPreco(Models.Cadastros.TabelasDePrecos.TabelaDePrecoConversao tabelaPrecoConversao)
        {
            return new Persistent<TabelaPreco>(tabelaPrecoConversao.Id, RetornaObjetoTabelaPreco(tabelaPrecoConversao));
        }
    }
}
