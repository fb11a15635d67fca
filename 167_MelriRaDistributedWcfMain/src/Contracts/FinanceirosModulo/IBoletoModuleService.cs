/*
 * Declares the WCF service contract for boletos, with operations of its own on top of those
 * inherited from IEntityAtivarDesativarService<BoletoDto>. It has two paged searches split into
 * active and inactive. It looks up a single boleto in three ways: by title identification and
 * account, by id, or by document and nossoNumero. It also offers a date-range listing, Antecipar
 * and RemoverAntecipacao, and two remessa queries driven by a PesquisaDto. Every operation
 * declares ApplicationServiceError as its typed fault, so implementation errors reach clients as
 * that fault rather than as a generic one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IBoletoModuleService : IEntityAtivarDesativarService<BoletoDto>
    {
        /// <summary>
        /// pagina and tamanho are short, so no page number or page size above 32767 can be
        /// requested. PesquisarInativosAsync takes the same six filters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAtivosAsync(string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto, string informacao, short pagina, short tamanho);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarInativosAsync(string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto, string informacao, short pagina, short tamanho);

        /// <summary>
        /// Returns void but is not marked IsOneWay, so the call is still request-reply. The caller
        /// waits for completion, and a failure while handling the sequence can come back as the
        /// declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarBoletosProcessados(IEnumerable<BoletoDto> boletos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BoletoDto> ObterBoletoParaQuitar(string identificacaoTitulo, string contaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BoletoDto> ObterBoletoPorIdParaQuitar(string id);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BoletoDto> ObterBoletoPorDocumentoParaQuitar(string documento, string nossoNumero);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<BoletoDto>> ObterListaBoletos(DateTime dataInicial, DateTime dataFinal, string contaReferencia, SituacaoBoleto situacao, SituacaoAntecipacaoBoleto situacaoAntecipacaoBoleto);

        /// <summary>
        /// Sends the boleto together with the flag gerarContasAPagar and a PessoaDto, PlanoContaDto
        /// and CentroCustoDto in one synchronous message, and answers with a BoletoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        BoletoDto Antecipar(BoletoDto dto, bool gerarContasAPagar, PessoaDto pessoaBanco, PlanoContaDto planoConta, CentroCustoDto centroCusto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        BoletoDto RemoverAntecipacao(BoletoDto dto);

        /// <summary>
        /// This query answers synchronously with full BoletoDto items, while
        /// ObterBoletosImprovavelRemessa below is task-based and returns BoletoVisualizacaoDto
        /// instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<BoletoDto> ObterBoletosPossivelRemessa(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<BoletoVisualizacaoDto>> ObterBoletosImprovavelRemessa(PesquisaDto pesquisaDto);
    }
}
