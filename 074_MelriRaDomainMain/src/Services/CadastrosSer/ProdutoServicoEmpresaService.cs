/*
 * Replicates company-specific product and service records into other companies, giving each
 * replica the tax context of its target company. ObterEmitenteTributacao builds that context by
 * pairing a company with the active municipal tax rule for the municipality of its main national
 * address. One Replicar overload copies a single record to every company except its reference
 * company. The other copies a page of a head company's records for one given context.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    [DoNotVirtualize]
    public class ProdutoServicoEmpresaService : IProdutoServicoEmpresaService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepository;
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepository;

        public ProdutoServicoEmpresaService(IPessoaRepositoryRead pessoaRepositoryRead,
                                            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepository,
                                            IRepositoryRead<TributacaoMunicipal> tributacaoMunicipalRepository)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepository = produtoServicoEmpresaRepository;
            _tributacaoMunicipalRepository = tributacaoMunicipalRepository;
        }

        public IEnumerable<ProdutoServicoEmpresa> Replicar(IProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // The iterator is lazy: companies are queried only when the result is enumerated, and
            // each company triggers its own tax lookup through ObterEmitenteTributacao.
            foreach (var empresa in _pessoaRepositoryRead.Find(PessoaSpecifications.EmpresasExceto(produtoServicoEmpresa.EmpresaReferencia)))
                yield return (ProdutoServicoEmpresa) produtoServicoEmpresa.Replicar(ObterEmitenteTributacao(empresa));
        }

        public EmitenteTributacao ObterEmitenteTributacao(Pessoa emitente)
        {
            // The active-entity filter is combined with the municipality, so only an active tax
            // rule for that municipality is considered.
            var tributacaoMunicipal = _tributacaoMunicipalRepository.FindOne(
                TributacaoMunicipalSpecifications.PorMunicipio(EntitySpecification<TributacaoMunicipal>.Ativo(), (Municipio) emitente.Carteira.EnderecoPrincipalNacional.Municipio));

            return new EmitenteTributacao(emitente, tributacaoMunicipal);
        }

        public IEnumerable<ProdutoServicoEmpresa> Replicar(EmitenteTributacao emitenteTributacao, short pagina, int numeroRegistros, ObjectId idMatriz)
        {
            var produtosServicos = _produtoServicoEmpresaRepository.ObterProdutosServicosEmpresaReplicar(
                EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(idMatriz), pagina, numeroRegistros);

            var replicas = new ConcurrentQueue<ProdutoServicoEmpresa>();

            // Enqueue runs on several threads, hence the ConcurrentQueue; the queue's order can
            // differ from the page's order, and all calls share one emitenteTributacao instance.
            Parallel.ForEach(produtosServicos, produtoServicoEmpresa => replicas.Enqueue((ProdutoServicoEmpresa)produtoServicoEmpresa.Replicar(emitenteTributacao)));

            // Unlike the single-record overload, every replica is already built when this returns.
            return replicas;
        }
    }
}
