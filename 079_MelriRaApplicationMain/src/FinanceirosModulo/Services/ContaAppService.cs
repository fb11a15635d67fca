/*
 * Converts account DTOs to domain entities through ContaProjection, passes them to the write
 * repository, and projects the results back to DTOs. Listings and searches go through the read
 * repository using active or inactive specifications, and a shared Pesquisar helper builds the
 * paged result. Before an update is written, the stored starting sequence is compared with the
 * incoming one, and the counter in the sequence repository is zeroed when they differ. Several
 * methods wrap synchronous projection in Task.Factory.StartNew so that callers can await them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class ContaAppService : IContaAppService
    {
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IContaRepositoryWrite _contaRepositoryWrite;
        private readonly ISequenciaNossoNumeroRepositoryWrite _sequenciaNossoNumeroRepositoryWrite;

        public ContaAppService(
            IContaRepositoryRead contaRepositoryRead,
            IContaRepositoryWrite contaRepositoryWrite,
            ISequenciaNossoNumeroRepositoryWrite sequenciaNossoNumeroRepositoryWrite)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _contaRepositoryWrite = contaRepositoryWrite;
            _sequenciaNossoNumeroRepositoryWrite = sequenciaNossoNumeroRepositoryWrite;
        }

        public async Task<ContaDto> Adicionar(ContaDto contaDto)
        {
            AssertionConcern.AssertArgumentNotNull(contaDto, "contaDto");
            // Adicionar accepts only a transient DTO, so an already persisted record cannot be
            // added again; Atualizar enforces the opposite.
            AssertionConcern.AssertArgumentTrue(contaDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, "contaDto"));

            var conta = ContaProjection.Morfar(contaDto);

            _contaRepositoryWrite.Add(conta);

            // The returned DTO is projected from this same entity instance after both the
            // repository Add and the entity's Adicionar call.
            conta.Adicionar();

            return await Task.Factory.StartNew(() =>
            {
                return ContaProjection.ProjectedAsDto(conta);
            });
        }

        public async Task<ContaDto> Atualizar(ContaDto contaDto)
        {
            AssertionConcern.AssertArgumentNotNull(contaDto, "contaDto");
            AssertionConcern.AssertArgumentFalse(contaDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, "contaDto"));

            // This runs before Morfar and Update, so the comparison reads the stored value before
            // the write replaces it.
            AtualizarSequenciaNossoNumero(contaDto);

            var conta = ContaProjection.Morfar(contaDto);

            _contaRepositoryWrite.Update(conta);

            conta.Atualizar();

            return await Task.Factory.StartNew(() =>
            {
                return ContaProjection.ProjectedAsDto(conta);
            });
        }

        private void AtualizarSequenciaNossoNumero(ContaDto contaDto)
        {
            // The cast gives null when the stored record is not an AgenciaBoleto, and then no
            // reset happens. An Id that is not a valid ObjectId string makes Parse throw.
            var contaRead = _contaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(contaDto.Id)) as AgenciaBoleto;
            // For example, a stored starting sequence of 100 and an incoming 500 zero the counter
            // for this Id. Equal values leave the counter untouched.
            if (HelperObject.IsNotNull(contaRead) && contaRead.SequenciaInicialNossoNumero != contaDto.Agencia.Boleto.SequenciaInicialNossoNumero)
            {
                _sequenciaNossoNumeroRepositoryWrite.ZerarContador(contaDto.Id);
            }
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(
                specification: EntitySpecification<Conta>.Inativo(),
                informacao: informacao,
                pagina: pagina,
                tamanho: tamanho);
        }

        public async Task<IEnumerable<ContaDto>> ObterContasBoleto()
        {
            // Page 1 with a page size of int.MaxValue loads every active AgenciaBoleto in a single
            // page, and the empty string is passed as the search text.
            var resultado = await _contaRepositoryRead.Find(
                specification: new DirectSpecification<Conta>(x => x is AgenciaBoleto && x.Ativo),
                informacao: string.Empty,
                numeroPagina: 1,
                tamanhoPagina: int.MaxValue,
                sortType: SortType.Ascending);

            return ContaProjection.ProjectedAsCollectionDto(resultado.Lista);
        }

        public IEnumerable<ContaDto> ObterContas()
        {
            return ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()));
        }

        public IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // When consolidado is true, string.Empty is passed instead of the user's company id.
            return ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.ObterSaldoConta(consolidado ? string.Empty : usuarioIdentity.IdEmpresa));
        }

        public IEnumerable<ContaDto> ObterContasComSaldo(bool consolidado, string idEmpresa)
        {
            // Applies the same consolidado rule as the overload above, but takes the company id
            // directly instead of reading it from an identity.
            return ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.ObterSaldoConta(consolidado ? string.Empty : idEmpresa));
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(
                specification: EntitySpecification<Conta>.Ativo(),
                informacao: informacao,
                pagina: pagina,
                tamanho: tamanho);
        }

        /// <summary>
        /// PesquisarAtivos and PesquisarInativos both call this helper. Results are always sorted
        /// ascending, and the defaults are page 1 with 30 items.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(
            ISpecification<Conta> specification,
            string informacao,
            short pagina = 1,
            short tamanho = 30)
        {
            var paginaEntity = await _contaRepositoryRead.Find(
                specification: specification,
                informacao: informacao,
                numeroPagina: pagina,
                tamanhoPagina: tamanho,
                sortType: SortType.Ascending);

            // Combines the paging data from paginaEntity with its Lista converted to DTOs.
            return PaginaProjection.ProjectedAsDto(paginaEntity, ContaProjection.ProjectedAsCollectionDto(paginaEntity.Lista));
        }

        public long ObterContadorAtualNossoNumero(string contaReferencia)
        {
            // Reads the current counter from the same repository that
            // AtualizarSequenciaNossoNumero zeroes.
            return _sequenciaNossoNumeroRepositoryWrite.ObterContadorAtualNossoNumero(contaReferencia);
        }

        public async Task<ContaDto> PreencherDto(ContaDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Only dto.Id is used: it is converted with TryParseReferencia, and the DTO is
                // rebuilt from the stored entity, so any other fields on the input are discarded.
                return ContaProjection.ProjectedAsDto(_contaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id)));
            });
        }

        public async Task<ContaDto> ObterDto()
        {
            return await Task.Factory.StartNew(() =>
            {
                // Returns a new, empty DTO with no repository access.
                return new ContaDto();
            });
        }
    }
}
