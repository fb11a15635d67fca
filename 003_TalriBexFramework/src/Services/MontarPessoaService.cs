/*
 * Loads people from the application service, turns each record into a domain Pessoa wrapped with
 * its source Id, and saves such lists back. MontarListaPessoas first initializes InformacaoPadrao
 * and loads municipalities, then runs the conversion on a separate task. SalvarListaPessoas writes
 * the domain objects through the repository. It then fills InformacaoSalva with one summary record
 * per person and replaces InformacaoPadrao.Pessoas with a lookup of the saved people.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Projections.Pessoas;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;

namespace TalriBex.Framework.Services
{
    public class MontarPessoaService : IMontarPessoaService
    {
        private readonly IPessoaAppService _pessoaAppService;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;

        public MontarPessoaService(IPessoaAppService pessoaAppService, IPessoaRepositoryWrite pessoaRepositoryWrite)
        {
            _pessoaAppService = pessoaAppService;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
        }

        /// <summary>
        /// Runs at the start of each list build, so InformacaoPadrao is initialized and its
        /// municipalities are loaded before any record is converted.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoPadrao
                .Init()
                .CarregarMunicipios();
        }

        private Pessoa RetornaObjetoPessoa(PessoaConversao pessoaConversao)
        {
            return PessoaProjection.RetornaObjetoPessoa(pessoaConversao);
        }

        public async Task<IEnumerable<Persistent<Pessoa>>> MontarListaPessoas()
        {
            InicializarDados();

            var pessoas = await _pessoaAppService.ObterListaDePessoas();
            // Starts empty so the variable holds a value before the task below assigns the
            // converted list.
            var pessoasDomain = Enumerable.Empty<Persistent<Pessoa>>();

            // ToList inside the task makes the whole conversion run there, instead of lazily when
            // the caller enumerates the result.
            await Task.Factory.StartNew(() =>
            {
                pessoasDomain = pessoas.Select(CriarPersistentPessoa).ToList();
            });

            return pessoasDomain;
        }

        public async Task SalvarListaPessoas(IEnumerable<Persistent<Pessoa>> pessoas)
        {
            // An empty input writes nothing and leaves both InformacaoSalva and
            // InformacaoPadrao.Pessoas unchanged.
            if (!pessoas.Any())
                return;

            // The add is awaited before the summaries are built, so they load only after the write
            // finishes; if AddAsync throws, neither static store is updated.
            await _pessoaRepositoryWrite.AddAsync(pessoas.Select(p => p.Obj).ToList());
            // NomeFantasia is filled only for a Juridica, and the commission code only for a
            // Vendedor that has a Comissao, otherwise it is 0. The boleto flag needs a billing or
            // main address on the Carteira plus a non-empty CpfCnpj, so a person with no Carteira
            // gets false.
            InformacaoSalva
                .Init()
                .CarregarPessoa(pessoas
                    .Select(persistent => new
                    {
                        pessoa = persistent.Obj.To<Pessoa>(),
                        persistent
                    })
                    .Select(b => new
                    {
                        pessoa = b.pessoa,
                        b.persistent,
                        juridica =
                            b.pessoa.Is<Juridica>()
                                ? b.pessoa.To<Juridica>()
                                : null
                    })
                    .Select(b => new
                    {
                        pessoa = b.pessoa,
                        b.persistent,
                        b.juridica,
                        vendedor =
                            b.pessoa.Is<Vendedor>()
                                ? b.pessoa.To<Vendedor>()
                                : null
                    })
                    .Select(b => new
                    {
                        pessoa = b.pessoa,
                        b.persistent,
                        b.juridica,
                        b.vendedor,
                        pessoaParaBoletoValida =
                            (b.pessoa.Carteira?.EnderecoCobranca != null
                            || b.pessoa.Carteira?.EnderecoPrincipal != null)
                            && !string.IsNullOrEmpty(b.pessoa.CpfCnpj)
                    })
                    .Select(b => new TalriBex.Database.Models.PessoaDb
                    (
                        b.pessoa.Id.ToString(),
                        b.persistent.Identificador,
                        b.juridica?.NomeFantasia,
                        b.pessoa.IsFisica,
                        b.pessoa.IsJuridica,
                        b.pessoa.IsEstrangeiro,
                        b.vendedor?.Comissao?.Codigo ?? default(int),
                        b.pessoaParaBoletoValida
                    ))
                    .ToList());

            // Keyed by the Id as a string; people sharing an Id are grouped under one key.
            InformacaoPadrao.Pessoas = pessoas.Select(p => p.Obj).ToLookup(p => p.Id.ToString());
        }

        /// <summary>
        /// Pairs the conversion record's Id with the domain object projected from that same record.
        /// </summary>
        private Persistent<Pessoa> CriarPersistentPessoa(PessoaConversao pessoaConversao)
        {
            return new Persistent<Pessoa>(pessoaConversao.Id, RetornaObjetoPessoa(pessoaConversao));
        }
    }
}
