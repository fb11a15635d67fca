/*
 * Handles card and payment-species relations for the user's company, on top of the generic company
 * CRUD base class. Searches load a page of relations, then fetch all referenced card
 * administrators in one batch and attach them before projecting to DTOs. Add and update first
 * query the active relations of the company for the same species code, and for codes 2, 7, 24 and
 * 25 also for the same administrator, rejecting duplicates. Both then build the entity through
 * Morfar, which loads the company record, and hand it to the write repository. PreencherDto
 * supplies active account plans, cost centers and accounts for selection lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesEspecieConta;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using RelacaoEspecieContaProjection = MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesEspecieConta.RelacaoEspecieContaProjection;
using System.Collections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using PlanoContaProjection = MelriRa.Application.Core.Projections.FinanceirosProjection.PlanoContaProjection;
using CentroCustoProjection = MelriRa.Application.Core.Projections.FinanceirosProjection.CentroCustoProjection;
using ContaProjection = MelriRa.Application.Core.Projections.FinanceirosProjection.Contas.ContaProjection;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class RelacaoEspecieContaAppService : CrudEmpresaAppService<RelacaoEspecieConta, RelacaoEspecieContaDto>, IRelacaoEspecieContaAppService
    {
        /// <summary>
        /// Typed read repository kept apart from the base class's so searches can use its paged
        /// Find and the specification-only Find used in duplicate checks.
        /// </summary>
        private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;

        public RelacaoEspecieContaAppService(IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead, IRepositoryWrite<RelacaoEspecieConta> relacaoEspecieContaRepositoryWrite, IRepositoryRead<Pessoa> pessoaRepositoryRead, IContaRepositoryRead contaRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryTreeRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead) : base(relacaoEspecieContaRepositoryRead, relacaoEspecieContaRepositoryWrite)
        {
            _relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _planoContaRepositoryTreeRead = planoContaRepositoryTreeRead;
            _centroCustoRepositoryTreeRead = centroCustoRepositoryTreeRead;
        }

        #region Pesquisar, Adicionar e Atualizar

        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<RelacaoEspecieConta> specification, string informacao, short pagina, short tamanho)
        {
            // The specification filters, while informacao, pagina and tamanho drive text search
            // and paging.
            var resultado = await _relacaoEspecieContaRepositoryRead.Find(specification, informacao, pagina, tamanho);

            // One batch lookup of every administrator id in the page, rather than one query per
            // relation.
            var administradoras = _pessoaRepositoryRead.GetIn(x => x.Id, resultado.Lista.Select(x => x.AdministradoraCartaoReferencia)).ToArray();

            // Each relation picks its own administrator out of the loaded array, so every id must
            // have been included in the batch above.
            foreach (var relacaoEspecieConta in resultado.Lista)
                relacaoEspecieConta.PreencherAdministradoraCartao(administradoras);

            return PaginaProjection.ProjectedAsDto(resultado, Projetar(resultado.Lista));
        }

        public override async Task<RelacaoEspecieContaDto> Adicionar(RelacaoEspecieContaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RelacaoEspecieContaDto).Name);
            // Only new DTOs without an id may be added; a DTO that already has an id is rejected
            // here.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Application.Main.Resources.Messages.exception_Invalido, typeof(RelacaoEspecieContaDto).Name));

            // Duplicate check starts with active relations of the user's company having the same
            // species code.
            var validacao = EntityEmpresaSpecification<RelacaoEspecieConta>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa).PorCodigoEspeciePagamento(dto.CodigoEspeciePagamento);

            var ehAdministradoraCartao = dto.CodigoEspeciePagamento.Equals(2) ||
                                         dto.CodigoEspeciePagamento.Equals(7) ||
                                         dto.CodigoEspeciePagamento.Equals(24) ||
                                         dto.CodigoEspeciePagamento.Equals(25);
            // For these four species codes the uniqueness key also includes the administrator, so
            // the same code may repeat once per administrator; for any other code one relation per
            // species is allowed.
            if (ehAdministradoraCartao)
                validacao = validacao.PorAdministradoraCartao(dto.AdministradoraCartao.Id.ToStringEmptyWhenNull());
            
            // Any match, regardless of its id, counts as a duplicate when adding.
            if (_relacaoEspecieContaRepositoryRead.Find(validacao).Any())
                throw new Exception(ehAdministradoraCartao ? "Já existe uma relação com mesma administradora e espécie selecionada." : "Já existe uma relação para a espécie selecionada.");

            var objeto = Morfar(dto, usuarioIdentity);
            RepositoryWrite.Add(objeto);

            // Projection runs synchronously inside StartNew only to return a Task.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public override async Task<RelacaoEspecieContaDto> Atualizar(RelacaoEspecieContaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RelacaoEspecieContaDto).Name);
            // Updates require an existing id, the reverse of the check in Adicionar.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Application.Main.Resources.Messages.exception_Invalido, typeof(RelacaoEspecieContaDto).Name));

            var validacao = EntityEmpresaSpecification<RelacaoEspecieConta>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa).PorCodigoEspeciePagamento(dto.CodigoEspeciePagamento);

            var ehAdministradoraCartao = dto.CodigoEspeciePagamento.Equals(2) ||
                                         dto.CodigoEspeciePagamento.Equals(7) ||
                                         dto.CodigoEspeciePagamento.Equals(24) ||
                                         dto.CodigoEspeciePagamento.Equals(25);
            if (ehAdministradoraCartao)
                validacao = validacao.PorAdministradoraCartao(dto.AdministradoraCartao.Id.ToStringEmptyWhenNull());

            var relacoesCadastradas = _relacaoEspecieContaRepositoryRead.Find(validacao);

            // A match is allowed when it is the record being updated. Example: editing relation X
            // with code 2 and administrator A finds X itself, ids are equal and saving proceeds;
            // if it found relation Y instead, the exception is thrown.
            if (relacoesCadastradas.Any())
            {
                // The DTO's string id is converted so it can be compared with the stored entity
                // id.
                var idAtualizacao = HelperObjectId.TryParseReferencia(dto.Id);
                if (!relacoesCadastradas.FirstOrDefault().Id.Equals(idAtualizacao))
                    throw new Exception(ehAdministradoraCartao ? "Já existe uma relação com mesma administradora e espécie selecionada." : "Já existe uma relação para a espécie selecionada.");
            }

            var objeto = Morfar(dto, usuarioIdentity);
            // Update reuses the id carried by the DTO, since Morfar builds the entity from it.
            RepositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        protected override RelacaoEspecieConta Morfar(RelacaoEspecieContaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The company is read using the id from the user identity; ObjectId.Parse throws if
            // that id is not a valid ObjectId. It is projected to a DTO because the relation
            // projection expects a DTO.
            var empresa = PessoaProjection.ProjectedAsDto(_pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)));
            return RelacaoEspecieContaProjection.Morfar(dto, empresa);
        }

        protected override RelacaoEspecieContaDto Projetar(RelacaoEspecieConta relacao)
        {
            // Single-entity projection, used by Adicionar and Atualizar for their results.
            return RelacaoEspecieContaProjection.ProjectedAsDto(relacao);
        }

        protected override IEnumerable<RelacaoEspecieContaDto> Projetar(IEnumerable<RelacaoEspecieConta> lista)
        {
            // Collection projection, used by Pesquisar to build the page contents.
            return RelacaoEspecieContaProjection.ProjectedAsCollectionDto(lista);
        }
        #endregion

        #region Métodos Referencia

        /// <summary>
        /// Starts from an empty DTO so a blank form gets the same selection lists as an edited one.
        /// </summary>
        public async Task<RelacaoEspecieContaDto> ObterDto()
        {
            return await PreencherDto(new RelacaoEspecieContaDto());
        }
        public async Task<RelacaoEspecieContaDto> PreencherDto(RelacaoEspecieContaDto dto)
        {
            // Only active roots are queried here; child nodes are filtered below.
            var planosConta = await _planoContaRepositoryTreeRead.FindAsync(EntitySpecification<PlanoConta>.Ativo());

            var centrosCusto = await _centroCustoRepositoryTreeRead.FindAsync(EntitySpecification<CentroCusto>.Ativo());

            var contas = _contaRepositoryRead.GetByFields(conta => conta.Ativo);

            // Each tree is flattened through Obter and filtered by Ativo again, since nodes inside
            // an active tree may themselves be inactive.
            dto.PlanosConta = PlanoContaProjection.ProjectedAsCollectionDto(planosConta.SelectMany(planoConta => planoConta.Obter()).Where(x => x.Ativo));
            dto.CentrosCusto = CentroCustoProjection.ProjectedAsCollectionDto(centrosCusto.SelectMany(centroCusto => centroCusto.Obter()).Where(x => x.Ativo));
            // Accounts are a flat list already restricted to active ones by the query, so they
            // need no flattening.
            dto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);

            return dto;
        }
        #endregion
    }
}
