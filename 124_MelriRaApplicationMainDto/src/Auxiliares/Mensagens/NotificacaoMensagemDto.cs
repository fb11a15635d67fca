/*
 * Holds one notification message with its titles, texts, company and user identifiers, type and
 * timestamp. Every string property refuses null and starts empty, so consumers can read any of
 * them without null checks. The timestamp and its text form are independent: DataHoraToText is
 * never derived from DataHora, so whoever fills the object must set both for them to agree.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Mensagens
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class NotificacaoMensagemDto
    {
        public string Identificador
        {
            get => identificador;
            set => identificador = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Titulo
        {
            get => titulo;
            set => titulo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string MensagemNotificacaoToast
        {
            get => mensagemNotificacaoToast;
            set => mensagemNotificacaoToast = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Mensagem
        {
            get => mensagem;
            set => mensagem = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Captured once as local time when the instance is constructed, and returned unchanged on
        /// later reads until it is reassigned.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.Now;

        public string DataHoraToText
        {
            get => dataHoraToText;
            set => dataHoraToText = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string IdEmpresa
        {
            get => idEmpresa;
            set => idEmpresa = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts at Undefined, so an instance whose type was never assigned can be told apart from
        /// one with a chosen type.
        /// </summary>
        public TipoMensagemNotificacao TipoMensagemNotificacao { get; set; } = TipoMensagemNotificacao.Undefined;

        public string Detalhes
        {
            get => detalhes;
            set => detalhes = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string IdUsuario
        {
            get => idUsuario;
            set => idUsuario = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string identificador = string.Empty;

        private string titulo = string.Empty;

        private string mensagemNotificacaoToast = string.Empty;

        private string mensagem = string.Empty;

        private string dataHoraToText = string.Empty;

        private string idEmpresa = string.Empty;

        private string detalhes = string.Empty;

        private string idUsuario = string.Empty;
    }
}
