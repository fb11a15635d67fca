/*
 * Models one WhatsApp message or file queued for a phone number, stored in the
 * CompartilhamentosWhatsApp collection. The main constructor starts it as Pendente with a
 * day-level scheduling date; the sender then calls SetarComoEnviada on success or RegistrarFalha
 * on each failed attempt, which eventually moves it to Erro.
 */
using System;

using MongoDB.Bson;

using MelriRa.Domain.Core;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp
{
    /// <summary>
    /// The unique compound index allows at most one record per person, message type, scheduling
    /// day, emitter CPF/CNPJ and event key.
    /// </summary>
    [CollectionName("CompartilhamentosWhatsApp")]
    [CompoundIndex("PessoaReferencia_1_TipoMensagem_1_DataAgendamento_1_CpfCnpjEmitente_1_ChaveEvento_1", "PessoaReferencia", "TipoMensagem", "DataAgendamento", "CpfCnpjEmitente", "ChaveEvento", Unique = true)]
    public class CompartilhamentoWhatsApp : Entity
    {
        public CompartilhamentoWhatsApp(
            ObjectId pessoaReferencia,
            TipoMensagemWhatsApp tipoMensagem,
            string telefone,
            string nomeArquivo,
            string base64Arquivo,
            TipoArquivoWhatsApp tipoArquivoWhatsApp,
            TipoMidiaWhatsApp tipoMidia,
            string mensagem,
            string cpfCnpjEmitente,
            DateTime? dataAgendamento = null,
            bool ativo = true,
            TimeSpan versao = default,
            ObjectId id = default,
            string chaveEvento = null)
            : base(ativo, versao, id)
        {
            PessoaReferencia = pessoaReferencia;
            TipoMensagem = tipoMensagem;
            // Truncating to the date makes the index work per day: sends scheduled at 09:00 and
            // 15:40 on the same day share one DataAgendamento. A null date means today's local
            // date.
            DataAgendamento = (dataAgendamento ?? DateTime.Now).Date;
            Telefone = telefone;
            NomeArquivo = nomeArquivo;
            Base64Arquivo = base64Arquivo;
            TipoArquivoWhatsApp = tipoArquivoWhatsApp;
            TipoMidia = tipoMidia;
            Mensagem = mensagem;
            CpfCnpjEmitente = cpfCnpjEmitente;
            // A null key becomes an empty string, so the indexed field always holds a string.
            ChaveEvento = chaveEvento ?? string.Empty;
            Status = StatusMensagemWhatsApp.Pendente;
        }

        public virtual ObjectId PessoaReferencia { get; protected set; }
        public virtual TipoMensagemWhatsApp TipoMensagem { get; protected set; }
        public virtual DateTime DataAgendamento { get; protected set; }
        public virtual DateTime DataEnvio { get; protected set; }
        public virtual string Telefone { get; protected set; }
        public virtual string NomeArquivo { get; protected set; }
        public virtual string Base64Arquivo { get; protected set; }
        public virtual TipoArquivoWhatsApp TipoArquivoWhatsApp { get; protected set; }
        public virtual TipoMidiaWhatsApp TipoMidia { get; protected set; }
        public virtual string Mensagem { get; protected set; }
        public virtual string CpfCnpjEmitente { get; protected set; }
        public virtual string ChaveEvento { get; protected set; }
        public virtual StatusMensagemWhatsApp Status { get; protected set; }
        public virtual int Tentativas { get; protected set; }
        public virtual string UltimoErro { get; protected set; }

        public virtual void SetarComoEnviada()
        {
            DataEnvio = DateTime.Now;
            Status = StatusMensagemWhatsApp.Enviada;
        }

        /// <summary>
        /// Each call counts one attempt and keeps only the latest error. With maximoTentativas 3,
        /// the first two failures leave Status unchanged and the third sets Erro. A maximum of 1 or
        /// less sets Erro on the first failure.
        /// </summary>
        public virtual void RegistrarFalha(string erro, int maximoTentativas)
        {
            var tentativas = Tentativas + 1;
            Tentativas = tentativas;
            UltimoErro = erro;
            if (Tentativas >= maximoTentativas)
            {
                Status = StatusMensagemWhatsApp.Erro;
            }
        }

        /// <summary>
        /// Leaves every property at its default, so Status, DataAgendamento and ChaveEvento are not
        /// set as in the other constructor.
        /// </summary>
        public CompartilhamentoWhatsApp()
        {
        }
    }
}
