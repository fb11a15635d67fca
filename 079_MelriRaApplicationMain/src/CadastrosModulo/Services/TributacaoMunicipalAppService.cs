/*
 * Municipal taxation service that, unlike the federal ones, does not inherit the shared CRUD base,
 * because every save and search is scoped to the municipality of the caller's company. The company
 * is loaded by parsing the identity's IdEmpresa as a MongoDB ObjectId. Its principal national
 * address supplies the municipality, which goes to the projection when saving and to the
 * specification when searching. PreencherDto separately expands the ISS fiscal-operation
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Core.Projections;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoMunicipalAppService : ITributacaoMunicipalAppService
    {
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepositoryRead;
        private readonly IRepositoryWrite<TributacaoMunicipal> _tributacaoMunicipalRepositoryWrite;
        /// <summary>
        /// Read only to resolve the ISS fiscal-operation reference in PreencherDto.
        /// </summary>
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        /// <summary>
        /// Used by ObterEmitente to find the caller's company and its municipality.
        /// </summary>
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;

        public TributacaoMunicipalAppService(IRepositoryRead<TributacaoMunicipal> tributacaoMunicipalRepositoryRead, IRepositoryWrite<TributacaoMunicipal> tributacaoMunicipalRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead, IRepositoryRead<Emitente> emitenteRepositoryRead)
        {
            _tributacaoMunicipalRepositoryRead = tributacaoMunicipalRepositoryRead;
            _tributacaoMunicipalRepositoryWrite = tributacaoMunicipalRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
        }

        public async Task<TributacaoMunicipalDto> Adicionar(TributacaoMunicipalDto tributacaoMunicipalDto, IUsuarioIdentity usuarioIdentity)
        {
            // A null DTO fails here, before the emitente is loaded.
            AssertionConcern.AssertArgumentNotNull(tributacaoMunicipalDto, "TributacaoMunicipal");

            // The municipality comes from the caller's company, not from the DTO, so the stored
            // entry carries the municipality of that company's principal national address.
            var tributacaoMunicipal = TributacaoMunicipalProjection.Morfar(tributacaoMunicipalDto, ObterEmitente(usuarioIdentity).Carteira.EnderecoPrincipalNacional.Municipio);
            _tributacaoMunicipalRepositoryWrite.Add(tributacaoMunicipal);

            // The projection runs on a new task only to produce the awaited result; Add has
            // already returned by then.
            return await Task.Factory.StartNew(() => TributacaoMunicipalProjection.ProjectedAsDto(tributacaoMunicipal));
        }

        public async Task<TributacaoMunicipalDto> Atualizar(TributacaoMunicipalDto tributacaoMunicipalDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoMunicipalDto, "TributacaoMunicipal");
            // Updating requires an existing id: a transient DTO fails with the localized invalid
            // message.
            AssertionConcern.AssertArgumentFalse(tributacaoMunicipalDto.IsTransient(), string.Format(Messages.exception_Invalido, "TributacaoMunicipal"));

            var tributacaoMunicipal = TributacaoMunicipalProjection.Morfar(tributacaoMunicipalDto, ObterEmitente(usuarioIdentity).Carteira.EnderecoPrincipalNacional.Municipio);
            _tributacaoMunicipalRepositoryWrite.Update(tributacaoMunicipal);

            return await Task.Factory.StartNew(() => TributacaoMunicipalProjection.ProjectedAsDto(tributacaoMunicipal));
        }

        /// <summary>
        /// Wrapper fixing the active-entity specification; the defaults give page 1 with 30 items.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(usuarioIdentity, Domain.Core.EntitySpecification<TributacaoMunicipal>.Ativo(), informacao, pagina, tamanho);
        }
        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(usuarioIdentity, Domain.Core.EntitySpecification<TributacaoMunicipal>.Inativo(), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Combines the status specification with a filter on the caller's municipality, passes the
        /// free-text informacao and the paging to the repository, then wraps the page and its
        /// projected list into a PaginaEntityDto.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(IUsuarioIdentity usuarioIdentity, ISpecification<TributacaoMunicipal> specification,
            string informacao, short pagina = 1, short tamanho = 30)
        {
            var result = await _tributacaoMunicipalRepositoryRead.Find(TributacaoMunicipalSpecifications.PorMunicipio(specification, ObterEmitente(usuarioIdentity).Carteira.EnderecoPrincipalNacional.Municipio), informacao, pagina, tamanho);

            return PaginaProjection.ProjectedAsDto(result, TributacaoMunicipalProjection.ProjectedAsCollectionDto(result.Lista));
        }

        public async Task<TributacaoMunicipalDto> PreencherDto(TributacaoMunicipalDto dto) {
            // Loads all fiscal operations through the All specification and resolves dto.Iss
            // against them.
            PreencherOperacaoFiscal(_operacaoFiscalRepositoryRead.Find(Domain.Core.EntitySpecification<OperacaoFiscal>.All()), dto.Iss);

            return await Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Same lookup as OperacaoFiscalEnumerable, but for ISS: an ISSDtoNull is left as it is;
        /// otherwise the reference is replaced by the operation whose Id string equals it, or by
        /// the projection of null when none matches.
        /// </summary>
        static void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais, Dto.Cadastros.TributacoesMunicipal.ISSDto issDto)
        {
            if (issDto is Dto.Cadastros.TributacoesMunicipal.ISSDtoNull)
                return;

            var id = issDto.OperacaoFiscal.Id;
            issDto.OperacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(operacoesFiscais.FirstOrDefault(x => x.Id.ToString() == id));
        }

        /// <summary>
        /// ObjectId.Parse throws if IdEmpresa is not a valid 24-character hex id; the company is
        /// fetched again on each call.
        /// </summary>
        Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }
    }
}
