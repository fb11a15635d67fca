/*
 * Holds one supplier response to a quotation: delivery and payment terms, freight and other costs,
 * and the per-item offers in Propostas.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    /// <summary>
    /// Lets a data contract serializer accept RespostaCotacaoDtoNull wherever a RespostaCotacaoDto
    /// is declared, such as in ParticipanteCotacaoDto.RespostaCorrente.
    /// </summary>
    [KnownType(typeof(RespostaCotacaoDtoNull))]
    public class RespostaCotacaoDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual DateTime DataHoraResposta { get; set; }
        public virtual int PrazoEntregaDias { get; set; }
        public virtual int CondicaoPagamentoDias { get; set; }
        public virtual decimal ValorFrete { get; set; }
        public virtual TipoFreteCotacao TipoFrete { get; set; }
        public virtual decimal ValorOutrosCustos { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual IEnumerable<PropostaItemDto> Propostas { get; set; } = new List<PropostaItemDto>();
    }
}
