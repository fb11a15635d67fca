/*
 * Declares a WCF contract with two reads. One returns other information for a person; the other
 * returns a segmentation type's movement history over a date range. It carries the NoProtected
 * marker and inherits none of the shared base contracts.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Titulos;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [NoProtected]
    public interface ITipoSegmentacaoOutrasInformacoesModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TipoSegmentacaoOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia);

        /// <summary>
        /// Returns the same HistoricoMovimentacaoPessoaDto as the per-person history in
        /// IRelacionamentoClienteModuleService, but keyed by a segmentation type reference instead
        /// of a person.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoTipoSegmentacao(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal);
    }
}
