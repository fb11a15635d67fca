/*
 * TicketDtoNull is a TicketDto whose overridden getters return fixed empty values: empty strings,
 * DateTime.MinValue, zero, false, TipoTicket.Brinde and empty sequences. Only the getters are
 * overridden, so the base setters can still be assigned, but reads through these properties keep
 * returning the fixed values.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    public class TicketDtoNull : TicketDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;

        public override string Referencia => string.Empty;
        public override string Descricao => string.Empty;
        public override string DescricaoVigenciaToText => string.Empty;

        public override DateTime DataEmissao => DateTime.MinValue;
        public override DateTime PeriodoVigenciaInicial => DateTime.MinValue;
        public override DateTime PeriodoVigenciaFinal => DateTime.MinValue;
        public override decimal Valor => decimal.Zero;

        /// <summary>
        /// A new CodigoDescricaoDto is built on every read, so changes made to the returned object
        /// are not kept.
        /// </summary>
        public override CodigoDescricaoDto Situacao => new CodigoDescricaoDto();

        public override IEnumerable<HistoricoTicketDto> Historicos => Enumerable.Empty<HistoricoTicketDtoNull>();
        /// <summary>
        /// Also a fresh instance per read; it does not come from Historicos as in the base class.
        /// </summary>
        public override HistoricoTicketDto Historico => new HistoricoTicketDtoNull();

        public override string TextoQrCode => string.Empty;

        public override bool IsVigente => false;
        public override bool Valido => false;
        public override TipoTicket Tipo => TipoTicket.Brinde;
        
        public override DetalheTicketDto Detalhe => new DetalheTicketDto();
        /// <summary>
        /// Returns empty rather than the description of Brinde that the base getter would give for
        /// this Tipo.
        /// </summary>
        public override string TipoToText => string.Empty;

        public override int QuantidadeEmissao => 0;
        public override int QuantidadeUso => 0;

        public override IEnumerable<LancamentoTicketDto> Lancamentos => Enumerable.Empty<LancamentoTicketDtoNull>();

        public override string TicketDetalheToText => string.Empty;   
        public override int LimiteUtilizacao => 0;
        /// <summary>
        /// Returns empty, whereas the base getter yields "Sem limite" for a LimiteUtilizacao of 0.
        /// </summary>
        public override string LimiteUtilizacaoToText => string.Empty;

        public override string ReferenciaAmbienteProducao => string.Empty;
        public override string DescricaoAmbienteProducao => string.Empty;
        public override bool ImprimirSenhaEtiquetaConsumo => false;
        public override int Senha => 0;
        public override string LarguraBobinaImpressao => string.Empty;
        public override string NumeroDocumento => string.Empty;
        public override string ToText => string.Empty;
        public override string OrigemReferencia => string.Empty;
    }
}
