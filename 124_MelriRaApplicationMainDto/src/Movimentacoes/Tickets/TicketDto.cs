using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    /// <summary>
    /// KnownType lets the DataContractSerializer accept a TicketDtoNull wherever a TicketDto is
    /// declared, so the empty ticket can cross the service boundary.
    /// </summary>
    [KnownType(typeof(TicketDtoNull))] public class TicketDto : EntityDto
    {
        /// <summary>
        /// Referência do Código de Barras no formato Genérico Ticket
        /// </summary>
        private string _Referencia = string.Empty;
        public virtual string Referencia { get => _Referencia; set => _Referencia = value; }

        private string _Descricao = string.Empty;
        public virtual string Descricao { get => _Descricao; set => _Descricao = value; }

        public virtual string DescricaoVigenciaToText
        {
            // Both dates use the dd/MM/yy HH:mm pattern, e.g. "Natal (01/12/24 08:00 à 25/12/24
            // 23:59)"; unset dates print as 01/01/01 00:00.
            get { return $"{ Descricao } ({ PeriodoVigenciaInicial:dd/MM/yy HH:mm} à { PeriodoVigenciaFinal:dd/MM/yy HH:mm})"; }
        }

        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Data inicial do período de vigência da Promoção para aplicar o desconto automático.
        /// </summary>
        public virtual DateTime PeriodoVigenciaInicial { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Data final do período de vigência da Promoção para aplicar o desconto automático.
        /// </summary>
        public virtual DateTime PeriodoVigenciaFinal { get; set; } = DateTime.MinValue;
        public virtual decimal Valor { get; set; } = decimal.Zero;

        /// <summary>
        /// Initialised to an empty object so Situacao is not null on a new ticket; the setter still
        /// accepts null.
        /// </summary>
        private CodigoDescricaoDto _Situacao = new CodigoDescricaoDto();

        /// <summary>
        /// Situação em que o Ticket se encontra.
        /// </summary>
        public virtual CodigoDescricaoDto Situacao { get => _Situacao; set => _Situacao = value; }

        /// <summary>
        /// Starts as an empty sequence rather than null, so Historico and any enumeration work on a
        /// new ticket; IEnumerable covariance lets the HistoricoTicketDtoNull sequence stand in.
        /// </summary>
        private IEnumerable<HistoricoTicketDto> _Historicos = Enumerable.Empty<HistoricoTicketDtoNull>();

        /// <summary>
        /// Lista de Históricos de mudanças na situação do Ticket.
        /// </summary>
        public virtual IEnumerable<HistoricoTicketDto> Historicos { get => _Historicos; set => _Historicos = value; }

        /// <summary>
        /// Último Histórico referente a mudança da situação do Ticket.
        /// </summary>
        public virtual HistoricoTicketDto Historico => this.Historicos.LastOrDefault() ?? new HistoricoTicketDtoNull();

        private string _TextoQrCode = string.Empty;
        public virtual string TextoQrCode { get => _TextoQrCode; set => _TextoQrCode = value; }

        /// <summary>
        /// Plain stored flags, not computed from the validity period or Situacao; whoever fills the
        /// DTO must keep them consistent.
        /// </summary>
        public virtual bool IsVigente { get; set; } = false;
        public virtual bool Valido { get; set; } = false;

        public virtual TipoTicket Tipo { get; set; } = TipoTicket.Brinde;

        private DetalheTicketDto _Detalhe = new DetalheTicketDto();
        public virtual DetalheTicketDto Detalhe { get => _Detalhe; set => _Detalhe = value; }

        public virtual string TipoToText => this.Tipo.RetornarDescricao();

        public virtual int QuantidadeEmissao { get; set; } = 0;
        public virtual int QuantidadeUso { get; set; } = 0;

        /// <summary>
        /// Empty rather than null so callers can enumerate without a null check, as with
        /// Historicos.
        /// </summary>
        private IEnumerable<LancamentoTicketDto> _Lancamentos = Enumerable.Empty<LancamentoTicketDtoNull>();

        /// <summary>
        /// Lista de Lançamentos de saldos das Origens que emitiram os Tickets.
        /// </summary>
        public virtual IEnumerable<LancamentoTicketDto> Lancamentos { get => _Lancamentos; set => _Lancamentos = value; }
        /// <summary>
        /// Joins the type description and the detail's discount text with a dot; depends on Detalhe
        /// never being null.
        /// </summary>
        public virtual string TicketDetalheToText => $"{ this.Tipo.RetornarDescricao() }.{ Detalhe.DescontoToText }";
        
        /// <summary>
        /// Serve para indicar quantas vezes o mesmo Ticket pode ser escaneado, Se == 0 indica que será infinito, somente a quantidade de Tickets caso houver uma quantidade emitida.
        /// </summary>
        public virtual int LimiteUtilizacao { get; set; } = 0;
        /// <summary>
        /// Zero is the sentinel for no limit, so any value other than 0, including a negative one,
        /// prints as a number.
        /// </summary>
        public virtual string LimiteUtilizacaoToText => this.LimiteUtilizacao == 0  ? "Sem limite" : this.LimiteUtilizacao.ToString();

        private string _ReferenciaAmbienteProducao = string.Empty;
        public virtual string ReferenciaAmbienteProducao { get => _ReferenciaAmbienteProducao; set => _ReferenciaAmbienteProducao = value; }

        private string _DescricaoAmbienteProducao = string.Empty;
        public virtual string DescricaoAmbienteProducao { get => _DescricaoAmbienteProducao; set => _DescricaoAmbienteProducao = value; }

        public virtual bool ImprimirSenhaEtiquetaConsumo { get; set; } = false;
        public virtual int Senha { get; set; } = 0;

        private string _LarguraBobinaImpressao = string.Empty;
        public virtual string LarguraBobinaImpressao { get => _LarguraBobinaImpressao; set => _LarguraBobinaImpressao = value; }

        private string _NumeroDocumento = string.Empty;
        /// <summary>
        /// NumeroDocumento referente a OrigemReferencia. Exemplo: Número da Nota Fiscal de Venda para a qual está relacionado o valor de Ticket/Cupom.
        /// </summary>
        public virtual string NumeroDocumento { get => _NumeroDocumento; set => _NumeroDocumento = value; }
        
        /// <summary>
        /// The ticket's text form is just its description.
        /// </summary>
        public override string ToText => this.Descricao;

        private string _OrigemReferencia = string.Empty;
        /// <summary>
        /// Código de Referencia de onde foi emitido o Ticket ou Cupom, Caso seja Ticket e for preenchido significa que foi emitido ao Gerar Nota Fiscal de Venda ou foi importando informaçãoes de arquivo DMD.
        /// Caso seja Cupom e for preenchido serviria para gravar o código de Referencia do ECF.
        /// Não consumir esse campo para mostrar ao usuário é de uso interno. 
        /// </summary>
        public virtual string OrigemReferencia { get => _OrigemReferencia; set => _OrigemReferencia = value; }
    }
}
