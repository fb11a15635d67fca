/*
 * Application service for cheques that reuses a generic per-company CRUD base and adds cheque
 * lifecycle actions, filtered listings and loading of linked installments. Each action loads a
 * cheque by id through the base read repository, calls a domain method on it, writes the returned
 * entity through the base write repository and projects the loaded cheque into a DTO. Listings
 * build a specification that starts from all active cheques when consolidated, or from the user's
 * company otherwise, and then narrow it by situation, person and a date field chosen by a numeric
 * code. The Morfar and Projetar overrides plug ChequeProjection into the base class's conversion
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Both the base RepositoryRead and the injected _repositoryRead read cheques; lifecycle
    /// actions and updates use the base one, while listings and paging use _repositoryRead.
    /// </summary>
    public class ChequeAppService : CrudEmpresaAppService<Cheque, ChequeDto>, IChequeAppService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _pagamentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        /// <summary>
        /// Set from the constructor's last argument, a second read repository for the same entity
        /// type.
        /// </summary>
        private readonly IRepositoryRead<Cheque> _repositoryRead;

        public ChequeAppService(IRepositoryRead<Cheque> repositoryRead, IRepositoryWrite<Cheque> repositoryWrite, 
            IPessoaRepositoryRead pessoaRepositoryRead, IParcelaRepositoryRead<ParcelaPagamento> pagamentoRepositoryRead, 
            IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead, IRepositoryRead<Cheque> repositoryRead1)
            : base(repositoryRead, repositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pagamentoRepositoryRead = pagamentoRepositoryRead;
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            _repositoryRead = repositoryRead1;
        }

        /// <summary>
        /// Builds a new entity from the DTO, then lets it merge with the stored cheque of the same
        /// id before writing it back.
        /// </summary>
        public async override Task<ChequeDto> Atualizar(ChequeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(ChequeDto).Name);
            // The DTO must already carry an id; a transient DTO is rejected here because the
            // update looks up the stored cheque by that id.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(ChequeDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            var cheque = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
            objeto.Atualizar(usuarioIdentity.NomeUsuario, cheque);

            RepositoryWrite.Update(objeto);

            // The update has already run synchronously; only the projection runs on a thread pool
            // task.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// The person reference attached to the cheque is looked up with the user's company id, not
        /// with an id from the DTO, and carries that record's name, formatted CPF/CNPJ and id.
        /// </summary>
        protected override Cheque Morfar(ChequeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            return ChequeProjection.Morfar(dto, PessoaChequeReferencia.Criar(pessoa.Nome, pessoa.CpfCnpjFormatado, pessoa.Id), usuarioIdentity.NomeUsuario);
        }

        protected override ChequeDto Projetar(Cheque internacao)
        {
            return ChequeProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<ChequeDto> Projetar(IEnumerable<Cheque> lista)
        {
            return ChequeProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// The DTO is projected from the loaded instance, so it shows whatever state Compensar left
        /// on that object.
        /// </summary>
        public ChequeDto CompensarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity)
        {
            var cheque = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(acaoChequeDto.IdCheque));

            RepositoryWrite.Update(cheque.Compensar(acaoChequeDto.Data, usuarioIdentity.NomeUsuario, acaoChequeDto.Observacao));

            return ChequeProjection.ProjectedAsDto(cheque);
        }

        /// <summary>
        /// Same load, change, write and project sequence as CompensarCheque, using the domain
        /// Devolver operation.
        /// </summary>
        public ChequeDto DevolverCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity)
        {
            var cheque = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(acaoChequeDto.IdCheque));

            RepositoryWrite.Update(cheque.Devolver(acaoChequeDto.Data, usuarioIdentity.NomeUsuario, acaoChequeDto.Observacao));

            return ChequeProjection.ProjectedAsDto(cheque);
        }

        /// <summary>
        /// Deactivation takes no date from the action DTO, only the user name and the observation.
        /// </summary>
        public ChequeDto DesativarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity)
        {
            var cheque = RepositoryRead.GetById(HelperObjectId.TryParseReferencia(acaoChequeDto.IdCheque));

            RepositoryWrite.Update(cheque.Desativar(usuarioIdentity.NomeUsuario, acaoChequeDto.Observacao));

            return ChequeProjection.ProjectedAsDto(cheque);
        }

        /// <summary>
        /// Unlike the other actions, the id goes through ObjectId.Parse, so a malformed id throws a
        /// FormatException instead of going through TryParseReferencia.
        /// </summary>
        public ChequeDto RepassarCheque(AcaoChequeDto acaoChequeDto, IUsuarioIdentity usuarioIdentity)
        {
            var cheque = RepositoryRead.GetById(ObjectId.Parse(acaoChequeDto.IdCheque));
            // The as cast yields null for any cheque that is not a ChequeRecebido, and the
            // assertion below then rejects it.
            var chequeRecebido = cheque as ChequeRecebido;
            AssertionConcern.AssertArgumentNotNull(chequeRecebido, "Cheque emitido não pode ser repassado");

            // Repassar takes the observation before the user name, the reverse of the order used
            // by Compensar and Devolver.
            RepositoryWrite.Update(chequeRecebido.Repassar(acaoChequeDto.Data, 
                acaoChequeDto.Observacao, usuarioIdentity.NomeUsuario));

            return ChequeProjection.ProjectedAsDto(cheque);
        }

        public IEnumerable<ChequeDto> ObterChequesRecebidos(string pessoaReferencia, CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, 
            DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<Cheque> specification = consolidado ? EntitySpecification<Cheque>.Ativo() : EntityEmpresaSpecification<Cheque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            if (HelperEnum.RetornarValorPelaDescription<SituacaoCheque>(situacaoCheque.Descricao) != SituacaoCheque.Todos)
            {
                specification = specification.PorSituacao(HelperEnum.RetornarValorPelaDescription<SituacaoCheque>(situacaoCheque.Descricao));
            }

            // A null or empty person reference leaves cheques of every person in the result.
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specification = specification.PorPessoaReferencia(pessoaReferencia);
            }

            // Codes 1 to 5 choose the emission, post-dated, cleared, returned or passed-on date;
            // any other code applies no date filter.
            switch (tipoFiltroData.Codigo)
            {
                case 1:
                    specification = specification.PorDataEmissao(dataInicial, dataFinal);
                    break;
                case 2:
                    specification = specification.PorDataPreDatado(dataInicial, dataFinal);
                    break;
                case 3:
                    specification = specification.PorDataCompensado(dataInicial, dataFinal);
                    break;
                case 4:
                    specification = specification.PorDataDevolucao(dataInicial, dataFinal);
                    break;
                case 5:
                    specification = specification.PorDataHoraRepasse(dataInicial, dataFinal);
                    break;
                default:
                    break;
            }

            return ChequeProjection.ProjectedAsCollectionDto(
                _repositoryRead.Find(specification.IsRecebido()));
        }

        /// <summary>
        /// Mirrors ObterChequesRecebidos but has no person filter and ends with IsEmitido.
        /// </summary>
        public IEnumerable<ChequeDto> ObterChequesEmitidos(CodigoDescricaoDto situacaoCheque, CodigoDescricaoDto tipoFiltroData, 
            DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<Cheque> specification = consolidado ? EntitySpecification<Cheque>.Ativo() : EntityEmpresaSpecification<Cheque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            if (HelperEnum.RetornarValorPelaDescription<SituacaoCheque>(situacaoCheque.Descricao) != SituacaoCheque.Todos)
            {
                specification = specification.PorSituacao(HelperEnum.RetornarValorPelaDescription<SituacaoCheque>(situacaoCheque.Descricao));
            }

            // There is no code 5 here, so a passed-on date code falls to the default and filters
            // no date.
            switch (tipoFiltroData.Codigo)
            {
                case 1:
                    specification = specification.PorDataEmissao(dataInicial, dataFinal);
                    break;
                case 2:
                    specification = specification.PorDataPreDatado(dataInicial, dataFinal);
                    break;
                case 3:
                    specification = specification.PorDataCompensado(dataInicial, dataFinal);
                    break;
                case 4:
                    specification = specification.PorDataDevolucao(dataInicial, dataFinal);
                    break;
                default:
                    break;
            }

            return ChequeProjection.ProjectedAsCollectionDto(
                _repositoryRead.Find(specification.IsEmitido()));
        }

        /// <summary>
        /// Not consolidated: active cheques of the user's company with an emission date in the
        /// range. Consolidated: every active cheque, with the date range not applied.
        /// </summary>
        public IEnumerable<ChequeDto> ObterResumoCheques(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<Cheque> chequeSpec;
            if (!consolidado)
            {
                var specification = EntityEmpresaSpecification<Cheque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
                chequeSpec = specification.PorDataEmissao(dataInicial, dataFinal);
            }
            else
            {
                chequeSpec = EntitySpecification<Cheque>.Ativo();
            }

            return ChequeProjection.ProjectedAsCollectionDto(_repositoryRead.Find(chequeSpec));
        }

        /// <summary>
        /// Fills the given DTO in place and returns that same instance; the stored cheque decides
        /// which installment repository is read.
        /// </summary>
        public Task<ChequeDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, ChequeDto dto)
        {
            var cheque = RepositoryRead.GetById(ObjectId.Parse(dto.Id));

            // A cheque with no linked installments returns the DTO unchanged and skips both
            // repositories.
            if (!cheque.ParcelasReferencia.Any()) return Task.Factory.StartNew(() => dto);

            if (cheque.Is<ChequeEmitido>())
            {
                // Issued cheques link to payment installments, fetched in one query over the
                // referenced ids.
                dto.Parcelas = PagamentoProjection.ProjectedAsCollectionDto(_pagamentoRepositoryRead.GetIn(x => x.Id, cheque.ParcelasReferencia));
            }
            else
            {
                // Any cheque that is not a ChequeEmitido is read as received and gets receipt
                // installments.
                dto.Parcelas = RecebimentoProjection.ProjectedAsCollectionDto(_recebimentoRepositoryRead.GetIn(x => x.Id, cheque.ParcelasReferencia));
            }

            return Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Pages the matching cheques filtered by the search text, newest post-dated date first,
        /// then wraps the page with its projected list.
        /// </summary>
        protected async override Task<PaginaEntityDto> Pesquisar(ISpecification<Cheque> specification, string informacao, short pagina, short tamanho)
        {
            var page = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descendent, cheque => cheque.PreDatado);

            return PaginaProjection.ProjectedAsDto(page, Projetar(page.Lista));
        }

    }
}
