/*
 * Represents one supplier invited to a quotation, with its access token, situation, send and reply
 * times, and every response it gave. Respostas holds all of those responses. RespostaCorrente
 * holds the current one and starts as a RespostaCotacaoDtoNull instance rather than null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class ParticipanteCotacaoDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual FornecedorCotacaoDto Fornecedor { get; set; } = new FornecedorCotacaoDto();
        public virtual TokenAcessoCotacaoDto TokenAcesso { get; set; } = new TokenAcessoCotacaoDto();
        public virtual SituacaoParticipanteCotacao Situacao { get; set; }
        public virtual string DescricaoSituacao { get; set; } = string.Empty;
        public virtual DateTime DataHoraEnvio { get; set; }
        public virtual DateTime DataHoraResposta { get; set; }
        public virtual bool Respondeu { get; set; }
        public virtual int QuantidadeRespostasSubstituidas { get; set; }
        public virtual IEnumerable<RespostaCotacaoDto> Respostas { get; set; } = new List<RespostaCotacaoDto>();
        public virtual RespostaCotacaoDto RespostaCorrente { get; set; } = new RespostaCotacaoDtoNull();
        /// <summary>
        /// Computed on each read by calling IsNot against RespostaCotacaoDtoNull, so it follows
        /// RespostaCorrente whenever that property is replaced.
        /// </summary>
        public virtual bool PossuiResposta => RespostaCorrente.IsNot<RespostaCotacaoDtoNull>();
    }
}
