/*
 * Loads contracts through the base read repository and then attaches the related people, objects
 * and product/services that each contract references only by id. Both Find overrides run the base
 * query first and pass the result to Preencher. Preencher gathers the ids from the whole result,
 * runs one query per related kind, and then lets each contract and each of its service lines pick
 * its own matches from those shared lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class GestaoContratoRepositoryRead : RepositoryRead<GestaoContrato>, IGestaoContratoRepositoryRead
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;

        public GestaoContratoRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead, 
            IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead, 
            IObjetoRepositoryRead objetoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
        }

        /// <summary>
        /// The base repository builds the page; only its Lista is enriched, and the same page
        /// object is returned.
        /// </summary>
        public override async Task<IPage<GestaoContrato>> Find(ISpecification<GestaoContrato> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<Func<GestaoContrato, object>> pOrderBy = null)
        {
            var result = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            Preencher(result.Lista);
            return result;
        }

        /// <summary>
        /// Unpaged form of the same flow: query through the base class, then fill the related data
        /// before returning.
        /// </summary>
        public override IEnumerable<GestaoContrato> Find(ISpecification<GestaoContrato> specification)
        {
            var result = base.Find(specification);
            Preencher(result);
            return result;
        }

        /// <summary>
        /// Issues a fixed number of lookups however many contracts there are: two person queries,
        /// one object query and one product/service query, each by the collected ids.
        /// </summary>
        private void Preencher(IEnumerable<GestaoContrato> gestaoContratos)
        {
            // Proponents are looked up only among clients other than the consumer kind, so a
            // PessoaReferencia that points elsewhere finds no match here.
            var pessoasProponentes= _pessoaRepositoryRead.Find(PessoaSpecifications.PorIds(PessoaSpecifications.ClientesDiferenteConsumidor(), gestaoContratos.Select(x=>x.PessoaReferencia))).ToListEmptyWhenNull();

            // Technicians must be active and registered with the Tecnico type to be found.
            var pessoasTecnicos = _pessoaRepositoryRead.Find(PessoaSpecifications.PorIds(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Tecnico), gestaoContratos.Select(x => x.TecnicoReferencia))).ToListEmptyWhenNull();

            // Both person lists are merged so that PreencherPessoa receives proponents and
            // technicians in a single list.
            var pessoas = pessoasProponentes.Concat(pessoasTecnicos).ToListEmptyWhenNull();

            var objetos = _objetoRepositoryRead.GetIn(x => x.Id, gestaoContratos.Select(x => x.ObjetoReferencia.TryParseReferencia())).ToListEmptyWhenNull();

            // Contracts whose ServicosContrato is null are skipped, and a service line with a null
            // reference contributes a null id through the ?. operator.
            var produtoServicos = _produtoServicoRepositoryRead.GetIn(x => x.Id, gestaoContratos.Where(t=>t.ServicosContrato.IsNotNull()).SelectMany(y => y.ServicosContrato?.Select(x => x.ProdutoServicoEmpresaReferencia?.TryParseReferencia()))).ToListEmptyWhenNull();

            foreach (var gestaoContrato in gestaoContratos)
            {
                gestaoContrato.PreencherPessoa(pessoas);
                gestaoContrato.PreencherObjeto(objetos);

                // ToListEmptyWhenNull is applied again here, so a contract without a service list
                // simply skips this loop.
                foreach (var servicoContrato in gestaoContrato.ServicosContrato.ToListEmptyWhenNull())
                {
                    servicoContrato.PreencherServico(produtoServicos);
                }
            }
        }
    }
}
