/*
 * Manages transfers for the user's company: it creates them, builds form DTOs for new and existing
 * transfers, reverses them, and pages through active ones. Reads go through the transfer, account
 * and person repositories held in fields, and writes go through the base class's RepositoryWrite.
 * Morfar and Projetar convert between DTO and entity through TransferenciaProjection.
 * EstornarAsync calls AtualizarDto first, so a reversal reloads the transfer and checks which
 * company owns it.
 */
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Transferencias;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class TransferenciaAppService : AdicionarAtualizarEmpresaAppService<Transferencia, TransferenciaDto>, ITransferenciaAppService
    {
        private readonly ITransferenciaRepositoryRead _transferenciaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public TransferenciaAppService(
            IRepositoryWrite<Transferencia> repositoryWrite,
            IContaRepositoryRead contaRepositoryRead,
            ITransferenciaRepositoryRead transferenciaRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
            : base(repositoryWrite)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _transferenciaRepositoryRead = transferenciaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Only a transient DTO is accepted here, so an existing transfer cannot be re-added
        /// through this path. The entity is built, then marked as added under the user's name, and
        /// only then handed to the repository.
        /// </summary>
        public override async Task<TransferenciaDto> Adicionar(TransferenciaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TransferenciaDto).Name);

            AssertionConcern.AssertArgumentTrue(
                dto.IsTransient(),
                string.Format(Messages.exception_Invalido, typeof(TransferenciaDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
                
            objeto.Adicionar(usuarioIdentity.NomeUsuario);

            RepositoryWrite.Add(objeto);

            // The work is synchronous, and StartNew only wraps the finished projection in a Task
            // to fit the async signature.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Builds the starting form for a new transfer. Both the source and destination company are
        /// set to the user's own company, both accounts default to the first active account, and
        /// the full active-account list is included for selection.
        /// </summary>
        public async Task<TransferenciaDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var dto = new TransferenciaDto();

            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()).ProjectedAsCollectionDto()
                                .ToListEmptyWhenNull();

            var queryPessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            dto.Empresa = PessoaProjection.ProjectedAsDto(queryPessoa);
            dto.EmpresaDestino = PessoaProjection.ProjectedAsDto(queryPessoa);

            dto.Contas = contas;

            // If no active account exists, FirstOrDefault leaves both account fields null.
            dto.ContaOrigem = contas.FirstOrDefault();
            dto.ContaDestino = contas.FirstOrDefault();

            return await Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Loads an existing transfer for editing or display and fills in both companies and the
        /// active accounts. Despite its name, it does not write anything.
        /// </summary>
        public async Task<TransferenciaDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TransferenciaDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, $"{nameof(TransferenciaDto)}");

            AssertionConcern.AssertArgumentFalse(
                dto is TransferenciaDtoNull,
                string.Format(Messages.exception_Invalido, $"{nameof(TransferenciaDto)}"));

            // ObjectId.Parse throws if dto.Id is not a valid ObjectId string, so callers must pass
            // the id of a stored transfer.
            var transferencia = _transferenciaRepositoryRead
                .GetOneBy<ObjectId>(x => x.Id, ObjectId.Parse(dto.Id));

            // Rejects the request unless the stored transfer belongs to the caller's company. This
            // check must run before any of the transfer's data is returned.
            AssertionConcern.AssertArgumentTrue(
                Equals(transferencia.EmpresaReferencia, HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)),
                string.Format(Messages.exception_Invalido, $"{nameof(TransferenciaDto)}"));

            var queryTransferencia = transferencia.ProjectedAsDto();

            var queryPessoa = _pessoaRepositoryRead.GetById(transferencia.EmpresaReferencia);
            var queryPessoaDestino = _pessoaRepositoryRead.GetById(transferencia.EmpresaDestinoReferencia);

            queryTransferencia.Empresa = PessoaProjection.ProjectedAsDto(queryPessoa);
            queryTransferencia.EmpresaDestino = PessoaProjection.ProjectedAsDto(queryPessoaDestino);

            queryTransferencia.Contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()).ProjectedAsCollectionDto();

            return await Task.Factory.StartNew(() => queryTransferencia);
        }

        /// <summary>
        /// A transient DTO has nothing stored to reverse, so it is returned unchanged and nothing
        /// is written.
        /// </summary>
        public async Task<TransferenciaDto> EstornarAsync(TransferenciaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, $"{nameof(TransferenciaDto)}");

            AssertionConcern.AssertArgumentFalse(
                dto is TransferenciaDtoNull,
                string.Format(Messages.exception_Invalido, $"{nameof(TransferenciaDto)}"));

            if (dto.IsTransient())
            {
                return dto;
            }

            // Reloading through AtualizarDto applies the company-ownership check before any
            // reversal happens.
            var consultarTransferencia = await AtualizarDto(usuarioIdentity, dto);
            
            var transferenciaCancelada = TransferenciaProjection.Morfar(consultarTransferencia, usuarioIdentity.IdEmpresa);

            var transferencia = _transferenciaRepositoryRead
                .GetById(HelperObjectId.TryParseReferencia(consultarTransferencia.Id));

            // The loaded entity's Estornar receives the entity rebuilt from the DTO, and that
            // rebuilt entity is the one persisted and returned next.
            transferencia.Estornar(transferenciaCancelada, usuarioIdentity.NomeUsuario);

            await RepositoryWrite.UpdateAsync(transferenciaCancelada);

            return transferenciaCancelada.ProjectedAsDto();
        }

        /// <summary>
        /// Lists active transfers of the user's company, by default page 1 with 30 items,
        /// optionally narrowed by the free-text informacao.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<Transferencia>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        protected override Transferencia Morfar(TransferenciaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return TransferenciaProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override TransferenciaDto Projetar(Transferencia internacao)
        {
            return TransferenciaProjection.ProjectedAsDto(internacao);
        }

        /// <summary>
        /// Results are sorted by Id descending. An ObjectId begins with a creation timestamp, so
        /// newer transfers come first.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Transferencia> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var retorno =
                 await
                     _transferenciaRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending,
                         x => x.Id);

            // Only the page's items are projected, and the paging details come from the query
            // result.
            return retorno.ProjectedAsDto(TransferenciaProjection.ProjectedAsCollectionDto(retorno.Lista));
        }
    }
}
