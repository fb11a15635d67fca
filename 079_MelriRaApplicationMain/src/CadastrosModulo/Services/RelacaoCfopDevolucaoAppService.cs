/*
 * Application service for company-scoped RelacaoCfopDevolucao records, built on the generic
 * company CRUD base, which receives both repositories. Add and update first check the user's
 * company for an active record with the same origin CFOP code, so each origin CFOP maps to at most
 * one active relation per company. Entities are built from the DTO together with a projection of
 * the user's company Pessoa, and the saved entity is projected back to a DTO. ObterDto and
 * PreencherDto hand back a blank DTO or the given one unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesCfopDevolucao;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesCfopDevolucao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class RelacaoCfopDevolucaoAppService : CrudEmpresaAppService<RelacaoCfopDevolucao, RelacaoCfopDevolucaoDto>, IRelacaoCfopDevolucaoAppService
    {
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        /// <summary>
        /// The same read repository passed to the base, kept here for the duplicate origin-CFOP
        /// lookup.
        /// </summary>
        private readonly IRepositoryEmpresaRead<RelacaoCfopDevolucao> _relacaoCfopDevolucaoRepositoryRead;

        public RelacaoCfopDevolucaoAppService(IRepositoryEmpresaRead<RelacaoCfopDevolucao> relacaoCfopDevolucaoRepositoryRead, IRepositoryWrite<RelacaoCfopDevolucao> relacaoCfopDevolucaoRepositoryWrite,
                                              IRepositoryRead<Pessoa> pessoaRepositoryRead)
            : base(relacaoCfopDevolucaoRepositoryRead, relacaoCfopDevolucaoRepositoryWrite)
        {
            _relacaoCfopDevolucaoRepositoryRead = relacaoCfopDevolucaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public override async Task<RelacaoCfopDevolucaoDto> Adicionar(RelacaoCfopDevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RelacaoCfopDevolucaoDto).Name);
            // Only a transient DTO (no identity yet) may be added; Atualizar asserts the opposite.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(RelacaoCfopDevolucaoDto).Name));

            // The lookup dereferences OperacaoFiscalOrigem.Cfop, so both must be set on the DTO.
            // It only considers active records of the user's company.
            if (_relacaoCfopDevolucaoRepositoryRead.Find(RelacaoCfopDevolucaoSpecificationEx.PorCfopOrigem(EntityEmpresaSpecification<RelacaoCfopDevolucao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dto.OperacaoFiscalOrigem.Cfop.Codigo)).Any())
            {
                throw new Exception("Já existe uma relação para a operação fiscal de origem selecionada.");
            }

            var objeto = Morfar(dto, usuarioIdentity);

            RepositoryWrite.Add(objeto);

            // The projection runs on a separate task after the write has been requested.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public override async Task<RelacaoCfopDevolucaoDto> Atualizar(RelacaoCfopDevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RelacaoCfopDevolucaoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(RelacaoCfopDevolucaoDto).Name));

            IEnumerable<RelacaoCfopDevolucao> find = _relacaoCfopDevolucaoRepositoryRead.Find(RelacaoCfopDevolucaoSpecificationEx.PorCfopOrigem(EntityEmpresaSpecification<RelacaoCfopDevolucao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dto.OperacaoFiscalOrigem.Cfop.Codigo));
            if (find.Any())
            {
                // Only the first match is compared. If its Id equals the DTO's parsed Id, the
                // match is the record being edited, so saving it with the same origin CFOP passes.
                // Example: editing record A while record B already holds that CFOP makes B the
                // match, and the update throws.
                if (!find.FirstOrDefault().Id.Equals(HelperObjectId.TryParseReferencia(dto.Id)))
                {
                    throw new Exception("Já existe uma relação para a operação fiscal de origem selecionada.");
                }
            }

            var objeto = Morfar(dto, usuarioIdentity);

            RepositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        protected override RelacaoCfopDevolucao Morfar(RelacaoCfopDevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // IdEmpresa is parsed with ObjectId.Parse, which throws if the string is not a valid
            // ObjectId.
            var empresa = PessoaProjection.ProjectedAsDto(_pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)));

            return RelacaoCfopDevolucaoProjection.Morfar(dto, empresa);
        }

        protected override RelacaoCfopDevolucaoDto Projetar(RelacaoCfopDevolucao internacao)
        {
            return RelacaoCfopDevolucaoProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<RelacaoCfopDevolucaoDto> Projetar(IEnumerable<RelacaoCfopDevolucao> lista)
        {
            return RelacaoCfopDevolucaoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Returns an empty DTO, for example as the starting point for a new record.
        /// </summary>
        public Task<RelacaoCfopDevolucaoDto> ObterDto()
        {
            return Task.Factory.StartNew(() => new RelacaoCfopDevolucaoDto());
        }

        /// <summary>
        /// Returns the given DTO unchanged; nothing is filled in.
        /// </summary>
        public Task<RelacaoCfopDevolucaoDto> PreencherDto(RelacaoCfopDevolucaoDto dto)
        {
            return Task.Factory.StartNew(() => dto);
        }
    }
}
