/*
 * Handles boletos for the user's company. Incoming DTOs are rebuilt into domain boletos using the
 * company id from the user identity, state changes are called on them (activate, deactivate,
 * anticipate, remove anticipation), they are written back through the write repositories, and the
 * results are projected to DTOs. Queries are built by nesting BoletoSpecification calls, where
 * each call receives the previous spec as its base, and then run on the read repository either
 * paged or unpaged. Anticipation can create a payable installment from the boleto's receivable
 * installment and store its id on the boleto; removing the anticipation uses that id to delete the
 * payable. Several methods wrap synchronous work in Task.Factory.StartNew only to expose an
 * awaitable result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Boletos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class BoletoAppService : IBoletoAppService
    {
        private readonly IBoletoRepositoryRead _boletoRepositoryRead;
        private readonly IRepositoryWrite<Boleto> _boletoRepositoryWrite;
        /// <summary>
        /// Second write abstraction for boletos, used only for the collection update in
        /// AtualizarBoletosProcessados; single-boleto updates go through _boletoRepositoryWrite.
        /// </summary>
        private readonly IRepositoryBaseWrite<Boleto> _boletoRepositoryBaseWrite;
        /// <summary>
        /// Receivable installments, read in Antecipar to find the installment referenced by the
        /// boleto.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        /// <summary>
        /// Payable installments: Antecipar adds one here and RemoverAntecipacao deletes it.
        /// </summary>
        private readonly IRepositoryWrite<ParcelaPagamento> _parcelaPagamentoRepositoryWrite;
        private readonly IRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;

        public BoletoAppService(IBoletoRepositoryRead boletoRepositoryRead,
                                IRepositoryWrite<Boleto> boletoRepositoryWrite,
                                IRepositoryBaseWrite<Boleto> boletoRepositoryBaseWrite,
                                IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead,
                                IRepositoryWrite<ParcelaPagamento> parcelaPagamentoRepositoryWrite,
                                IRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead)
        {
            _boletoRepositoryRead = boletoRepositoryRead;
            _boletoRepositoryWrite = boletoRepositoryWrite;
            _boletoRepositoryBaseWrite = boletoRepositoryBaseWrite;
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            _parcelaPagamentoRepositoryWrite = parcelaPagamentoRepositoryWrite;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
        }

        public async Task<BoletoDto> Ativar(BoletoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws a FormatException when IdEmpresa is not a valid ObjectId
            // string, so the boleto is never built for a malformed company id.
            var boleto = BoletoProjection.Morfar(dto, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            boleto.Ativar();

            // Update is not awaited, and the returned DTO is projected from the in-memory boleto
            // rather than re-read from the store.
            _boletoRepositoryWrite.Update(boleto);

            // Only the projection runs inside the started task.
            var boletoDto = await Task.Factory.StartNew(() => BoletoProjection.ProjectedAsDto(boleto));
            return boletoDto;
        }

        public async Task<BoletoDto> Desativar(BoletoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var boleto = BoletoProjection.Morfar(dto, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            boleto.Desativar();

            // Same flow as Ativar: the DTO is projected from the boleto in memory after Update.
            _boletoRepositoryWrite.Update(boleto);

            var boletoDto = await Task.Factory.StartNew(() => BoletoProjection.ProjectedAsDto(boleto));
            return boletoDto;
        }

        public void AtualizarBoletosProcessados(IEnumerable<BoletoDto> dtos, IUsuarioIdentity usuarioIdentity)
        {
            // All DTOs are converted with the same company id and passed to a single Update call
            // on the base write repository.
            var boletos = BoletoProjection.MorfarCollection(dtos, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            _boletoRepositoryBaseWrite.Update(boletos);
        }

        public async Task<BoletoDto> ObterBoletoParaQuitar(string identificacaoTitulo, string contaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var boletoDto = await Task.Factory.StartNew(() =>
            {
                // Specs are nested from the inside out: company first, then account, then title
                // identification, with each call wrapping the spec built before it.
                var specCodigo = BoletoSpecification.PorIdentificacaoTitulo(
                                    BoletoSpecification.PorConta(
                                        BoletoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa), contaReferencia),
                                        identificacaoTitulo);
                var boleto = _boletoRepositoryRead.FindOne(specCodigo);

                HelperObject.IsNotNull(boleto);

                return BoletoProjection.ProjectedAsDto(boleto);
            });

            return boletoDto;
        }

        public async Task<BoletoDto> ObterBoletoPorIdParaQuitar(string id)
        {
            // The id string is converted with TryParseReferencia, and no company spec is added, so
            // the lookup is by id alone.
            var objId = HelperObjectId.TryParseReferencia(id);

            var specId = BoletoSpecification.PorId(objId);

            var boletoDto = await Task.Factory.StartNew(() => BoletoProjection.ProjectedAsDto(_boletoRepositoryRead.FindOne(specId)));

            return boletoDto;
        }

        public async Task<BoletoDto> ObterBoletoPorDocumentoParaQuitar(string documento, string nossoNumero)
        {
            // Only the document number goes to the repository; the nossoNumero comparison happens
            // in memory on the returned boletos.
            var specId = BoletoSpecification.PorDocumento(documento);

            var boletoDto = await Task.Factory.StartNew(() =>
            {
                var boletos = _boletoRepositoryRead.Find(specId);

                foreach (var boleto in boletos)
                {
                    // The value is compared with case-sensitive Equals against NossoNumero,
                    // IdentificacaoTitulo and NossoNumeroFormatado after RemoveDiacritics; the
                    // first boleto, in the order Find returns them, that matches any of the three
                    // is returned.
                    if (boleto.NossoNumero.Equals(nossoNumero) ||
                        boleto.IdentificacaoTitulo.Equals(nossoNumero) ||
                        boleto.NossoNumeroFormatado.RemoveDiacritics().Equals(nossoNumero))
                        return BoletoProjection.ProjectedAsDto(boleto);
                }
                // When nothing matches, a BoletoDtoNull is returned instead of null.
                return new BoletoDtoNull();
            });

            return boletoDto;
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string contaReferencia, SituacaoBoleto situacao,
                                                           SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto,
                                                           IUsuarioIdentity usuarioIdentity, string informacao,
                                                           short pagina = 1, short tamanho = 30)
        {
            // Active boletos filtered by situation and account for the company, then handed to the
            // shared paged search with pagina defaulting to 1 and tamanho to 30.
            var specificationQueryIdentity = BoletoSpecification.AtivoPorSituacaoEConta(situacao,
                    usuarioIdentity.IdEmpresa, contaReferencia);

            return await Pesquisar(specificationQueryIdentity, situacaoAntecipacaoBoleto, usuarioIdentity, informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string contaReferencia, SituacaoBoleto situacao,
                                                             SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto,
                                                             IUsuarioIdentity usuarioIdentity, string informacao,
                                                             short pagina = 1, short tamanho = 30)
        {
            // Same as PesquisarAtivos but with the inactive specification.
            var specificationQueryIdentity = BoletoSpecification.InativoPorSituacaoEConta(situacao,
                    usuarioIdentity.IdEmpresa, contaReferencia);

            return await Pesquisar(specificationQueryIdentity, situacaoAntecipacaoBoleto, usuarioIdentity, informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Boleto> specification,
                                                      SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto,
                                                      IUsuarioIdentity usuarioIdentity, string informacao,
                                                      short pagina = 1, short tamanho = 30)
        {
            // Both public searches end here, where the anticipation-status filter wraps the active
            // or inactive spec before the paged query.
            var spec = BoletoSpecification.PorSituacaoAntecipacao(specification, situacaoAntecipacaoBoleto);

            // The free-text informacao and the identity go to the repository with the spec; pagina
            // and tamanho pass through unchanged.
            var page = await _boletoRepositoryRead.Find(spec, informacao, usuarioIdentity, pagina, tamanho);

            // Page metadata and the projected boleto list are combined into a single
            // PaginaEntityDto.
            return PaginaProjection.ProjectedAsDto(page, BoletoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        public IEnumerable<BoletoDto> ObterListaBoletos(DateTime dataInicial, DateTime dataFinal, string contaReferencia,
                                                        SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto,
                                                        IUsuarioIdentity usuarioIdentity)
        {
            // Spec chain: processing-date range, then active by situation and account for the
            // company, then anticipation status.
            var specPeriodo = BoletoSpecification.PorDataProcessamento(dataInicial, dataFinal);

            var specificationQueryIdentity = BoletoSpecification.AtivoPorSituacaoEConta(specPeriodo, situacao,
                usuarioIdentity.IdEmpresa, contaReferencia);

            var spec = BoletoSpecification.PorSituacaoAntecipacao(specificationQueryIdentity, situacaoAntecipacaoBoleto);

            // Unpaged, so every matching boleto is loaded and projected.
            var boletos = _boletoRepositoryRead.Find(spec);

            return BoletoProjection.ProjectedAsCollectionDto(boletos);
        }

        public BoletoDto Antecipar(BoletoDto dto, bool gerarContasAPagar, PessoaDto pessoaBanco, PlanoContaDto planoConta,
                                   CentroCustoDto centroCusto, IUsuarioIdentity usuarioIdentity)
        {
            var boleto = BoletoProjection.Morfar(dto, ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // Stays null unless a payable installment is created, so boleto.Antecipar receives
            // null when gerarContasAPagar is false or no receivable installment is found.
            string antecipacaoReferencia = null;

            // gerar conta a pagar (descontar)
            if (gerarContasAPagar)
            {
                // Looks up the receivable installment whose Id equals the boleto's
                // ParcelaReceberReferencia.
                var parcelaReceber = _recebimentoRepositoryRead.GetOneBy(x => x.Id, boleto.ParcelaReceberReferencia);

                if (HelperObject.IsNotNull(parcelaReceber))
                {
                    // The receivable installment builds the payable from the bank person, chart
                    // account and cost center DTOs; PessoaProjection.Morfar receives false as its
                    // second argument.
                    var parcelaPagar = parcelaReceber.CriarParcelaAntecipacao(PessoaProjection.Morfar(pessoaBanco, false),
                                                                PlanoContaProjection.Morfar(planoConta),
                                                                CentroCustoProjection.Morfar(centroCusto),
                                                                usuarioIdentity.NomeUsuario);

                    // This id is stored on the boleto through Antecipar, and RemoverAntecipacao
                    // later uses it to find and delete this payable.
                    antecipacaoReferencia = parcelaPagar.Id.ToStringOrEmpty();

                    parcelaPagar.Efetivar(usuarioIdentity.NomeUsuario);

                    // Added after Efetivar, so the payable is persisted in its effective state.
                    _parcelaPagamentoRepositoryWrite.Add(parcelaPagar);
                }
            }

            boleto.Antecipar(antecipacaoReferencia);

            _boletoRepositoryWrite.Update(boleto);

            // Unlike Ativar, the result is read back from the repository by id after the update.
            return BoletoProjection.ProjectedAsDto(_boletoRepositoryRead.FindOne(BoletoSpecification.PorId(boleto.Id)));
        }

        public BoletoDto RemoverAntecipacao(BoletoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var boleto = BoletoProjection.Morfar(dto, ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // A payable is deleted only when the boleto carries a reference set by Antecipar; an
            // anticipation done without gerarContasAPagar has none, so only the boleto itself is
            // reset.
            if (!String.IsNullOrEmpty(boleto.ParcelaPagamentoAntecipacaoReferencia))
            {
                var parcelaPagar =
                    _parcelaPagamentoRepositoryRead.GetById(boleto.ParcelaPagamentoAntecipacaoReferencia.TryParseReferencia());

                _parcelaPagamentoRepositoryWrite.Delete(parcelaPagar);
            }

            // The reference has already been read above, before the boleto's anticipation is
            // removed.
            boleto.RemoverAntecipacao();

            _boletoRepositoryWrite.Update(boleto);

            return BoletoProjection.ProjectedAsDto(_boletoRepositoryRead.FindOne(BoletoSpecification.PorId(boleto.Id)));
        }

        public IEnumerable<BoletoDto> ObterBoletosPossivelRemessa(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The as cast yields null when Informacao is not a PesquisaGestaoBoletoDto, and the
            // next statement would then throw a NullReferenceException.
            var pesquisaGestaoBoleto = pesquisaDto.Informacao as PesquisaGestaoBoletoDto;

            // Any FiltroAtivoInativo value other than Ativo selects the inactive specification.
            var queryIdentitySpec = pesquisaGestaoBoleto.FiltroAtivoInativo == FiltroAtivoInativo.Ativo ?
                BoletoSpecification.AtivoPorSituacaoEConta(pesquisaGestaoBoleto.FiltroSituacaoBoleto, usuarioIdentity.IdEmpresa, pesquisaGestaoBoleto.ContaReferencia) :
                BoletoSpecification.InativoPorSituacaoEConta(pesquisaGestaoBoleto.FiltroSituacaoBoleto, usuarioIdentity.IdEmpresa, pesquisaGestaoBoleto.ContaReferencia);

            // Para gestão de boletos, não deve trazer Boletos com ParcelaReceberReferencia preenchido a não que o filtro de status esteja "Antecipado"
            var spec = BoletoSpecification.PorSituacaoAntecipacao(queryIdentitySpec, pesquisaGestaoBoleto.FiltroSituacaoAntecipacaoBoleto);

            // Unpaged: all matching boletos are projected, unlike ObterBoletosImprovavelRemessa.
            return BoletoProjection.ProjectedAsCollectionDto(_boletoRepositoryRead.Find(spec));
        }

        public async Task<IEnumerable<BoletoVisualizacaoDto>> ObterBoletosImprovavelRemessa(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Same cast and null behaviour as in ObterBoletosPossivelRemessa.
            var pesquisaGestaoBoleto = pesquisaDto.Informacao as PesquisaGestaoBoletoDto;

            var queryIdentitySpec = pesquisaGestaoBoleto.FiltroAtivoInativo == FiltroAtivoInativo.Ativo ?
                BoletoSpecification.AtivoPorSituacaoEConta(pesquisaGestaoBoleto.FiltroSituacaoBoleto, usuarioIdentity.IdEmpresa, pesquisaGestaoBoleto.ContaReferencia) :
                BoletoSpecification.InativoPorSituacaoEConta(pesquisaGestaoBoleto.FiltroSituacaoBoleto, usuarioIdentity.IdEmpresa, pesquisaGestaoBoleto.ContaReferencia);

            // Para gestão de boletos, não deve trazer Boletos com ParcelaReceberReferencia preenchido a não que o filtro de status seja "Antecipado"
            var spec = BoletoSpecification.PorSituacaoAntecipacao(queryIdentitySpec, pesquisaGestaoBoleto.FiltroSituacaoAntecipacaoBoleto);

            // Paged query using Pagina and RegistrosPorPagina from the filter and an empty search
            // text; ContinueWith projects the page's Lista to visualization DTOs, and task.Result
            // rethrows, wrapped in an AggregateException, if the query failed.
            return await _boletoRepositoryRead.Find(spec, String.Empty, usuarioIdentity, pesquisaGestaoBoleto.Pagina, pesquisaGestaoBoleto.RegistrosPorPagina)
                                        .ContinueWith(task => BoletoProjection.ProjectedAsCollectionBoletoVisualizacaoDto(task.Result.Lista));
        }
    }
}
