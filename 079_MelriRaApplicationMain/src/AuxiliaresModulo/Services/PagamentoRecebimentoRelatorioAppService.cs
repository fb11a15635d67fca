/*
 * Builds financial report listings of payment and receipt instalments by composing read
 * specifications from the caller's filters, then projecting the matching rows into report DTOs.
 * Each listing starts from an active-records base. Unless consolidado is true, that base is also
 * narrowed to the user's company. Further filters then wrap it for person, account, chart of
 * accounts, cost centre, a date field and a situation code. Before any rows are fetched,
 * VerificarQuantidadeRegistros counts the matches through the same repository and throws above
 * 50000, so each listing issues a count and then a fetch. The person repository is consulted only
 * to turn a salesperson or a segmentation into a set of person ids.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds no state beyond its three injected read repositories. The methods share no mutable
    /// data, so they can be called in any order. Several methods run their repository calls inside
    /// Task.Factory.StartNew, which means the repositories are also used from worker threads.
    /// </summary>
    public class PagamentoRecebimentoRelatorioAppService : IPagamentoRecebimentoRelatorioAppService
    {
        /// <summary>
        /// Source of payment instalments. The payment listings read from it, and
        /// VerificarQuantidadeRegistros uses it whenever the specification type is not
        /// ParcelaRecebimento.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        /// <summary>
        /// Source of receipt instalments, including the card subtype that
        /// ObterListaDeRecebimentosCartao selects. VerificarQuantidadeRegistros also counts through
        /// it when T is ParcelaRecebimento.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        /// <summary>
        /// Read only to resolve people: the clients of a salesperson, or the members of a
        /// segmentation. Only their Id values feed the instalment filters.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;

        /// <summary>
        /// Stores the injected repositories as given, with no null checks, so a missing dependency
        /// only shows up when a method first uses it.
        /// </summary>
        public PagamentoRecebimentoRelatorioAppService(IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead, IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Lists receipt instalments of the clients linked to a salesperson. The clients are
        /// resolved first and become a person-id filter. Account, date and situation filters are
        /// then stacked with the same codes as ObterListaDeRecebimentosPorPessoaESituacao. There is
        /// no consolidado switch here: the base is always restricted to idEmpresa.
        /// </summary>
        public async Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterRelatorioRecebimentosPorVendedor(string vendedorReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, string contaReferencia, string idEmpresa)
        {
            //Buscar clientes vinculados aos vendedores
            var clientes = await _pessoaRepositoryRead.FindAsync(PessoaSpecifications
                .PorVendedor(PessoaSpecifications.ClientesDiferenteConsumidor(),
                    HelperObjectId.TryParseReferencia(vendedorReferencia)));

            // An empty client set stops the report with a plain Exception instead of returning an
            // empty list. The caller therefore gets an error, not a blank report.
            if (!clientes.Any())
                throw new Exception("Nenhum cliente vinculado ao vendedor informado.");

            // The base combines the active-by-company filter with membership in the client ids.
            // Every later step wraps this specification, so all conditions accumulate rather than
            // replace each other.
            ISpecification<ParcelaRecebimento> specification = ParcelaRecebimentoSpecifications.PorPessoas(
                ParcelaRecebimentoSpecifications.AtivoPorEmpresa(idEmpresa),
                clientes.Select(pessoa => pessoa.Id));

            // An empty or absent account reference leaves the specification unchanged, so the
            // report covers every account.
            if (!HelperString.IsNullOrEmpty(contaReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorConta(specification, contaReferencia);
            }

            // The date code picks which date field dataInicial and dataFinal bound: 1 is
            // inclusion, 2 due date, 3 settlement date and 4 issue date. Any other code adds no
            // date filter, and the range is then ignored. Code 3 also wraps the result in
            // PorSituacaoQuitada, so a settlement-date report returns only settled instalments
            // whatever situacao says.
            switch (tipoFiltroData.Codigo)
            {
                case 1:
                    specification = ParcelaRecebimentoSpecifications.PorInclusao(specification, dataInicial, dataFinal);
                    break;
                case 2:
                    specification = ParcelaRecebimentoSpecifications.PorVencimento(specification, dataInicial, dataFinal);
                    break;
                case 3:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorQuitacao(specification, dataInicial, dataFinal));
                    break;
                case 4:
                    specification = ParcelaRecebimentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                    break;
            }

            // The situation code narrows by state: 2 is pending but not overdue, 3 settled, 4
            // overdue, 5 reversed and 6 pending. Code 1, or any unlisted value, adds nothing, so
            // every situation is returned. Situation filters wrap the date filter, so a date code
            // 3 and a situation code 2 are both applied together.
            switch (situacao.Codigo)
            {
                case 2:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(specification);
                    break;
                case 3:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(specification);
                    break;
                case 4:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(specification);
                    break;
                case 5:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoEstornada(specification);
                    break;
                case 6:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoPendente(specification);
                    break;
            }

            // Counts against the fully built specification before the fetch. If this throws, no
            // instalment rows are read.
            VerificarQuantidadeRegistros(specification);

            // Find is called synchronously, so the only awaited work in this method is the client
            // lookup above.
            return _parcelaRecebimentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Lists pending payments due within the range. With consolidado false the base is the
        /// user's company; with true it is every active payment regardless of company.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosEmAberto(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, int especie)
        {
            // Nesting order is active/company base, then due-date range, then pending situation;
            // each call wraps the previous specification.
            ISpecification<ParcelaPagamento> specification = !consolidado
                ? ParcelaPagamentoSpecifications.PorSituacaoPendente(
                    ParcelaPagamentoSpecifications.PorVencimento(
                    ParcelaPagamentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal))
                : ParcelaPagamentoSpecifications.PorSituacaoPendente(
                    ParcelaPagamentoSpecifications.PorVencimento(
                    EntitySpecification<ParcelaPagamento>.Ativo(), dataInicial, dataFinal));

            // The count sees only the specification, not the species filter applied after the
            // fetch. For example, 60000 pending payments of mixed species throw here even if the
            // requested species has only a few.
            VerificarQuantidadeRegistros(specification);

            // The species filter runs in memory over the fetched rows, not inside the repository
            // query.
            return _parcelaPagamentoRepositoryRead
                .Find(specification).Where(x =>
                {
                    // Species 99 keeps every non-null instalment. Any other value keeps only rows
                    // whose EspeciePagamento.Codigo equals it; with especie 3, a row with code 1
                    // is dropped.
                    return !especie.Equals(99) ? x.EspeciePagamento.Codigo.Equals(especie) : x.IsNotNull();
                }).ProjectedAsSituacaoRelatorioCollectionDto();

        }

        /// <summary>
        /// Lists payments settled within the range, selected by settlement date and then restricted
        /// to the settled situation, with the same company or consolidated scope as the open list.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosQuitados(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado)
        {
            ISpecification<ParcelaPagamento> specification = !consolidado
                ? ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                    ParcelaPagamentoSpecifications.PorQuitacao(
                    ParcelaPagamentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal))
                : ParcelaPagamentoSpecifications.PorSituacaoQuitada(
                    ParcelaPagamentoSpecifications.PorQuitacao(
                    EntitySpecification<ParcelaPagamento>.Ativo(), dataInicial, dataFinal));

            // The count covers exactly what Find will return, because no filtering follows the
            // fetch in this method.
            VerificarQuantidadeRegistros(specification);

            return _parcelaPagamentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// The most flexible payment listing: each non-empty reference adds one filter. Empty
        /// strings everywhere, date code 0 and situation code 1 add no filters at all. That returns
        /// every active payment in scope, still subject to the 50000 cap.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosPorPessoaESituacao(
            string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, string planoContaReferencia, string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string tipoSegmentacaoReferencia)
        {
            ISpecification<ParcelaPagamento> specification = !consolidado
                ? ParcelaPagamentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                : EntitySpecification<ParcelaPagamento>.Ativo();

            // The person and segmentation filters stack. With both given, a row must belong to
            // that person and also to a person in the segment.
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specification = ParcelaPagamentoSpecifications.PorPessoa(specification, pessoaReferencia);
            }

            if (!string.IsNullOrEmpty(tipoSegmentacaoReferencia))
            {
                var specificationPessoa = PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia);

                // The segmentation query runs immediately against the person repository,
                // separately from the instalment query. Only each person's Id is passed on to
                // PorPessoas.
                var ids = _pessoaRepositoryRead.Find(specificationPessoa);

                specification = ParcelaPagamentoSpecifications.PorPessoas(specification, ids.Select(x => x.Id));
            }

            // The chart-of-accounts and cost-centre references are independent optional filters;
            // empty strings skip them.
            if (!string.IsNullOrEmpty(planoContaReferencia))
            {
                specification = ParcelaPagamentoSpecifications.PorPlanoConta(specification, planoContaReferencia);
            }

            if (!string.IsNullOrEmpty(centroCustoReferencia))
            {
                specification = ParcelaPagamentoSpecifications.PorCentroCusto(specification, centroCustoReferencia);
            }

            // Payments accept three date codes here: 1 is issue date, 2 due date and 3 settlement
            // date, which also forces the settled situation. Code 1 means issue date here but
            // inclusion date in the receipt listings, and code 4 applies no date range in this
            // method.
            switch (tipoFiltroData.Codigo)
            {
                case 1:
                    specification = ParcelaPagamentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                    break;
                case 2:
                    specification = ParcelaPagamentoSpecifications.PorVencimento(specification, dataInicial, dataFinal);
                    break;
                case 3:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoQuitada(ParcelaPagamentoSpecifications.PorQuitacao(specification, dataInicial, dataFinal));
                    break;
            }

            // Same situation codes as the receipt listings. Unmatched codes leave the situation
            // open.
            switch (situacao.Codigo)
            {
                case 2:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(specification);
                    break;
                case 3:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoQuitada(specification);
                    break;
                case 4:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoAtrasada(specification);
                    break;
                case 5:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoEstornada(specification);
                    break;
                case 6:
                    specification = ParcelaPagamentoSpecifications.PorSituacaoPendente(specification);
                    break;
            }

            // Runs the count and then the fetch against the same final specification.
            VerificarQuantidadeRegistros(specification);
            return _parcelaPagamentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();

        }

        /// <summary>
        /// Receipt counterpart of ObterListaDePagamentosEmAberto, with an optional account filter.
        /// The four branches are company versus consolidated scope, times account absent versus
        /// given. In every branch the account filter sits innermost, beneath the due-date and
        /// pending-situation wrappers.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosEmAberto(DateTime dataInicial, DateTime dataFinal, string contaReferencia, IUsuarioIdentity usuarioIdentity, bool consolidado
            , int especie)
        {
            ISpecification<ParcelaRecebimento> specification;
            if (!consolidado)
            {
                specification = string.IsNullOrEmpty(contaReferencia)
                    ? ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorVencimento(
                        ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal))
                    : ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorVencimento(ParcelaRecebimentoSpecifications.PorConta(
                        ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), contaReferencia), dataInicial, dataFinal));
            }
            else
            {
                specification = string.IsNullOrEmpty(contaReferencia)
                    ? ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorVencimento(EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal))
                    : ParcelaRecebimentoSpecifications.PorSituacaoPendente(ParcelaRecebimentoSpecifications.PorVencimento(ParcelaRecebimentoSpecifications
                        .PorConta(EntitySpecification<ParcelaRecebimento>.Ativo(), contaReferencia), dataInicial, dataFinal));
            }

            // As with pending payments, the count ignores the species filter applied after the
            // fetch.
            VerificarQuantidadeRegistros(specification);
            return _parcelaRecebimentoRepositoryRead
                .Find(specification)
                .Where(x =>
                {
                    // Same species rule as for payments: 99 disables the species filter; any other
                    // code must equal EspeciePagamento.Codigo.
                    return !especie.Equals(99) ? x.EspeciePagamento.Codigo.Equals(especie) : x.IsNotNull();
                }).ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Settled receipts within the settlement-date range. Unlike the open-receipts method, the
        /// account filter is added last, wrapping the settled-situation specification instead of
        /// sitting inside it.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosQuitados(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia)
        {
            ISpecification<ParcelaRecebimento> specification = !consolidado
                ? ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                    ParcelaRecebimentoSpecifications.PorQuitacao(
                    ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal))
                : ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                    ParcelaRecebimentoSpecifications.PorQuitacao(
                    EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal));

            if (!string.IsNullOrEmpty(contaReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorConta(specification, contaReferencia);
            }

            VerificarQuantidadeRegistros(specification);

            return _parcelaRecebimentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Selects by the competence date recorded in history rather than by settlement date. There
        /// is no company or consolidado parameter, so the listing always spans active receipts of
        /// every company.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosQuitadosPorDataCompetencia(DateTime dataInicial, DateTime dataFinal)
        {
            ISpecification<ParcelaRecebimento> specification = ParcelaRecebimentoSpecifications
                .PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorDataCompetenciaHistorico(
                    EntitySpecification<ParcelaRecebimento>.Ativo(), dataInicial, dataFinal));

            VerificarQuantidadeRegistros(specification);

            return _parcelaRecebimentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Payment counterpart of the competence-date listing: active payments of every company,
        /// filtered by the historical competence date and the settled situation.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDePagamentosQuitadosPorDataCompetencia(
            DateTime dataInicial, DateTime dataFinal)
        {
            ISpecification<ParcelaPagamento> specification = ParcelaPagamentoSpecifications
                .PorSituacaoQuitada(ParcelaPagamentoSpecifications.PorDataCompetenciaHistorico(
                    EntitySpecification<ParcelaPagamento>.Ativo(), dataInicial, dataFinal));

            VerificarQuantidadeRegistros(specification);

            return _parcelaPagamentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Receipt version of the person-and-situation listing. It adds an optional account filter
        /// and uses the four-code receipt date mapping.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto> ObterListaDeRecebimentosPorPessoaESituacao(
            string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, string planoContaReferencia, string centroCustoReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia, string tipoSegmentacaoReferencia)
        {
            ISpecification<ParcelaRecebimento> specification = !consolidado
                ? ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                : EntitySpecification<ParcelaRecebimento>.Ativo();

            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorPessoa(specification, pessoaReferencia);
            }

            // The segmentation is resolved to person ids through a separate query, as in the
            // payment version, and stacks with any pessoaReferencia filter.
            if (!string.IsNullOrEmpty(tipoSegmentacaoReferencia))
            {
                var specificationPessoa = PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia);

                var ids = _pessoaRepositoryRead.Find(specificationPessoa);

                specification = ParcelaRecebimentoSpecifications.PorPessoas(specification, ids.Select(x => x.Id));

            }

            // The account, chart-of-accounts and cost-centre filters are each optional and
            // independent; every non-empty reference adds one more wrapper.
            if (!string.IsNullOrEmpty(contaReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorConta(specification, contaReferencia);
            }

            if (!string.IsNullOrEmpty(planoContaReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorPlanoConta(specification, planoContaReferencia);
            }

            if (!string.IsNullOrEmpty(centroCustoReferencia))
            {
                specification = ParcelaRecebimentoSpecifications.PorCentroCusto(specification, centroCustoReferencia);
            }

            // Date codes: 1 is inclusion, 2 due date, 3 settlement date (which also forces the
            // settled situation) and 4 issue date. Other codes ignore dataInicial and dataFinal.
            switch (tipoFiltroData.Codigo)
            {
                case 1:
                    specification = ParcelaRecebimentoSpecifications.PorInclusao(specification, dataInicial, dataFinal);
                    break;
                case 2:
                    specification = ParcelaRecebimentoSpecifications.PorVencimento(specification, dataInicial, dataFinal);
                    break;
                case 3:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorQuitacao(specification, dataInicial, dataFinal));
                    break;
                case 4:
                    specification = ParcelaRecebimentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                    break;
            }

            // Situation codes 2 to 6 map to pending-not-overdue, settled, overdue, reversed and
            // pending. Any other code keeps all situations.
            switch (situacao.Codigo)
            {
                case 2:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(specification);
                    break;
                case 3:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(specification);
                    break;
                case 4:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(specification);
                    break;
                case 5:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoEstornada(specification);
                    break;
                case 6:
                    specification = ParcelaRecebimentoSpecifications.PorSituacaoPendente(specification);
                    break;
            }

            // The cap applies to the whole combined filter, so narrowing any optional reference
            // can bring a failing report under 50000 rows.
            VerificarQuantidadeRegistros(specification);

            return _parcelaRecebimentoRepositoryRead
                .Find(specification)
                .ProjectedAsSituacaoRelatorioCollectionDto();
        }

        /// <summary>
        /// Builds, counts and fetches on a task started with Task.Factory.StartNew, so an exception
        /// from VerificarQuantidadeRegistros surfaces when the returned task is awaited. It returns
        /// the general report DTO, not the situation DTO used by the other payment listings.
        /// </summary>
        public async Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaPagamentos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia)
        {
            var resultado = await Task.Factory.StartNew(() =>
            {
                // Only the scope and an optional account filter precede the date and situation
                // filters; no person, chart-of-accounts or cost-centre filter exists here.
                ISpecification<ParcelaPagamento> specification = !consolidado
                    ? ParcelaPagamentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                    : EntitySpecification<ParcelaPagamento>.Ativo();

                if (!string.IsNullOrEmpty(contaReferencia))
                {
                    specification = ParcelaPagamentoSpecifications.PorConta(specification, contaReferencia);
                }

                // This method maps four date codes: 1 is inclusion, 2 due date, 3 settlement date
                // plus settled situation, and 4 issue date.
                switch (tipoFiltroData.Codigo)
                {
                    case 1:
                        specification = ParcelaPagamentoSpecifications.PorInclusao(specification, dataInicial, dataFinal);
                        break;
                    case 2:
                        specification = ParcelaPagamentoSpecifications.PorVencimento(specification, dataInicial, dataFinal);
                        break;
                    case 3:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoQuitada(ParcelaPagamentoSpecifications.PorQuitacao(specification, dataInicial, dataFinal));
                        break;
                    case 4:
                        specification = ParcelaPagamentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                        break;
                }

                switch (situacao.Codigo)
                {
                    case 2:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(specification);
                        break;
                    case 3:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoQuitada(specification);
                        break;
                    case 4:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoAtrasada(specification);
                        break;
                    case 5:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoEstornada(specification);
                        break;
                    case 6:
                        specification = ParcelaPagamentoSpecifications.PorSituacaoPendente(specification);
                        break;
                }

                VerificarQuantidadeRegistros(specification);

                // OfType<Parcela>() presents the payment rows as the base Parcela type that
                // ProjectedAsRelatorioCollectionDto is called on. That shared projection is what
                // lets ObterListaRecebimentos return the same DTO shape.
                return _parcelaPagamentoRepositoryRead.Find(specification).OfType<Parcela>().ToListEmptyWhenNull()
                    .ProjectedAsRelatorioCollectionDto()
                    .ToListEmptyWhenNull();
            });

            return resultado;
        }

        /// <summary>
        /// Mirror of ObterListaPagamentos for receipts. It uses the same codes, the same task-based
        /// execution and the same general report DTO.
        /// </summary>
        public async Task<IEnumerable<PagamentoRecebimentoRelatorioDto>> ObterListaRecebimentos(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string contaReferencia)
        {
            var resultado = await Task.Factory.StartNew(() =>
            {
                ISpecification<ParcelaRecebimento> specification = !consolidado
                    ? ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                    : EntitySpecification<ParcelaRecebimento>.Ativo();

                if (!string.IsNullOrEmpty(contaReferencia))
                {
                    specification = ParcelaRecebimentoSpecifications.PorConta(specification, contaReferencia);
                }

                switch (tipoFiltroData.Codigo)
                {
                    case 1:
                        specification = ParcelaRecebimentoSpecifications.PorInclusao(specification, dataInicial, dataFinal);
                        break;
                    case 2:
                        specification = ParcelaRecebimentoSpecifications.PorVencimento(specification, dataInicial, dataFinal);
                        break;
                    case 3:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(ParcelaRecebimentoSpecifications.PorQuitacao(specification, dataInicial, dataFinal));
                        break;
                    case 4:
                        specification = ParcelaRecebimentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                        break;
                }
                switch (situacao.Codigo)
                {
                    case 2:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoPendenteMasNaoAtrasada(specification);
                        break;
                    case 3:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(specification);
                        break;
                    case 4:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(specification);
                        break;
                    case 5:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoEstornada(specification);
                        break;
                    case 6:
                        specification = ParcelaRecebimentoSpecifications.PorSituacaoPendente(specification);
                        break;
                }

                VerificarQuantidadeRegistros(specification);

                // Receipt rows go through the same Parcela-based projection as the payments, so
                // both listings produce interchangeable DTOs.
                return _parcelaRecebimentoRepositoryRead.Find(specification).OfType<Parcela>().ToListEmptyWhenNull()
                    .ProjectedAsRelatorioCollectionDto()
                    .ToListEmptyWhenNull();
            });

            return resultado;
        }

        /// <summary>
        /// Lists card receipts only: PorTipo&lt;ParcelaRecebimentoCartao&gt; restricts the base to
        /// that subtype before any other filter is added. There is no situation filter in this
        /// listing.
        /// </summary>
        public async Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>> ObterListaDeRecebimentosCartao(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto tipoFiltroOperacao, IUsuarioIdentity usuarioIdentity, bool consolidado)
        {
            var resultado = await Task.Factory.StartNew(() =>
            {
                ISpecification<ParcelaRecebimento> specification = !consolidado
                    ? ParcelaRecebimentoSpecifications.PorTipo<ParcelaRecebimentoCartao>(ParcelaRecebimentoSpecifications.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                    : ParcelaRecebimentoSpecifications.PorTipo<ParcelaRecebimentoCartao>(EntitySpecification<ParcelaRecebimento>
                        .Ativo());

                if (!string.IsNullOrEmpty(pessoaReferencia))
                {
                    specification = ParcelaRecebimentoSpecifications.PorPessoa(specification,
                        pessoaReferencia);
                }

                // Only three date codes here, and code 3 means issue date, not settlement date as
                // in the other receipt listings. Code 4 and any other value apply no date range.
                switch (tipoFiltroData.Codigo)
                {
                    case 1:
                        specification = ParcelaRecebimentoSpecifications.PorInclusao(specification, dataInicial,
                            dataFinal);
                        break;
                    case 2:
                        specification = ParcelaRecebimentoSpecifications.PorVencimento(specification, dataInicial,
                            dataFinal);
                        break;
                    case 3:
                        specification = ParcelaRecebimentoSpecifications.PorEmissao(specification, dataInicial, dataFinal);
                        break;
                }

                VerificarQuantidadeRegistros(specification);

                // The cap is checked before this fetch, on the card-type specification alone.
                var itens = _parcelaRecebimentoRepositoryRead.Find(specification).ProjectedAsSituacaoRelatorioCollectionDto();

                // The operation filter runs after projection, on the DTO's Operacao text: 1 keeps
                // "Crédito", 2 keeps "Débito" and anything else keeps all rows. Because Where is
                // deferred, this filtering happens when the caller enumerates the result. The
                // count above does not reflect it.
                switch (tipoFiltroOperacao.Codigo)
                {
                    case 1:
                        return itens.Where(x => x.Operacao == "Crédito");
                    case 2:
                        return itens.Where(x => x.Operacao == "Débito");
                    default:
                        return itens;
                }
            });

            return resultado;
        }

        /// <summary>
        /// Guard shared by every listing. T chooses the repository: ParcelaRecebimento is counted
        /// as receipts, and any other type is cast to ISpecification&lt;ParcelaPagamento&gt; and
        /// counted as payments.
        /// </summary>
        private void VerificarQuantidadeRegistros<T>(ISpecification<T> specification, int quantidadeMaximaPermitida = 50000)
        {
            // Example: a receipt specification matching 50001 rows gives quantidade 50001, which
            // exceeds the default 50000 and throws. Exactly 50000 passes.
            var quantidade = typeof(T) == typeof(ParcelaRecebimento) ? _parcelaRecebimentoRepositoryRead.Count((ISpecification<ParcelaRecebimento>)specification) : _parcelaPagamentoRepositoryRead.Count((ISpecification<ParcelaPagamento>)specification);
            
            // Every caller relies on the default maximum. The message tells the user to refine the
            // search or shorten the interval between the initial and final dates.
            if (quantidade > quantidadeMaximaPermitida)
                throw new Exception(string.Format("O resultado excede {0} registros. Refina sua busca ou utilize um intervalo menor entre as datas inicial e final",
                    quantidadeMaximaPermitida));
        }
    }
}
