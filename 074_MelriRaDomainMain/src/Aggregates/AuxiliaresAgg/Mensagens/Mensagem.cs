/*
 * Mensagem is a message record tied to a company through EmpresaReferencia and stored under the
 * "Mensagens" collection name. Criar builds it from a NotificacaoMensagem DTO, and
 * ObterNotificacaoMensagem turns it back into one. Between the two, SetarAtendido records who
 * handled the message and when.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Mensagens
{
    [CollectionName("Mensagens")]
    public class Mensagem : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// When id is omitted, it takes the value of new ObjectId().
        /// </summary>
        public Mensagem(string identificador, string titulo, string textoNotificacaoToast, string mensagem, DateTime dataHora, ObjectId empresaReferencia, string navegarView, TipoMensagemNotificacao tipoMensagemNotificacao, string detalhes, string idUsuario, bool gerarRelatorio, ObjectId id = new ObjectId())
        {
            Id = id;
            // Only Identificador goes through IsEmptyUseNull here. NavegarView gets the same call
            // in Criar and ObterNotificacaoMensagem instead.
            Identificador = identificador.IsEmptyUseNull();
            Titulo = titulo;
            TextoNotificacaoToast = textoNotificacaoToast;
            Texto = mensagem;
            DataHora = dataHora;
            EmpresaReferencia = empresaReferencia;
            NavegarView = navegarView;
            TipoMensagemNotificacao = tipoMensagemNotificacao;
            Detalhes = detalhes;
            IdUsuario = idUsuario;
            GerarRelatorio = gerarRelatorio;
        }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public Mensagem()
        {
        }

        public virtual string Identificador { get; protected set; }
        public virtual string Titulo { get; protected set; }
        public virtual string TextoNotificacaoToast { get; protected set; }
        public virtual string Texto { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        [Index("DataHoraAtendimento")]
        public virtual DateTime DataHoraAtendimento { get; protected set; }
        public virtual string NavegarView { get; protected set; }
        public virtual TipoMensagemNotificacao TipoMensagemNotificacao { get; protected set; }
        public virtual string Detalhes { get; protected set; }
        public virtual string IdUsuario { get; protected set; }
        public virtual bool GerarRelatorio { get; protected set; }

        /// <summary>
        /// Overwrites any earlier handler on each call. NomeUsuario is set nowhere else in this
        /// class. The time recorded is local time from DateTime.Now.
        /// </summary>
        public virtual void SetarAtendido(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            DataHoraAtendimento = DateTime.Now;
        }

        /// <summary>
        /// IdEmpresa is a string and becomes an ObjectId through TryParseReferencia. The DTO's id
        /// is not passed in, so Id keeps the constructor default, while NomeUsuario and
        /// DataHoraAtendimento stay unset.
        /// </summary>
        public static Mensagem Criar(NotificacaoMensagem notificacaoMensagem)
        {
            return new Mensagem(notificacaoMensagem.Identificador, notificacaoMensagem.Titulo, notificacaoMensagem.MensagemNotificacaoToast, notificacaoMensagem.Mensagem
                , notificacaoMensagem.DataHora, notificacaoMensagem.IdEmpresa.TryParseReferencia(), notificacaoMensagem.NavegarView.IsEmptyUseNull()
                , notificacaoMensagem.TipoMensagemNotificacao, notificacaoMensagem.Detalhes, notificacaoMensagem.IdUsuario, notificacaoMensagem.GerarRelatorio);
        }

        /// <summary>
        /// Id and EmpresaReferencia are turned into strings with ToStringEmptyWhenDefault. The Id
        /// goes in after Detalhes, not first. NomeUsuario and DataHoraAtendimento are not carried
        /// into the DTO.
        /// </summary>
        public virtual NotificacaoMensagem ObterNotificacaoMensagem()
        {
            return new NotificacaoMensagem(Identificador, this.Titulo, this.TextoNotificacaoToast, this.Texto
                , this.DataHora, this.EmpresaReferencia.ToStringEmptyWhenDefault(), this.TipoMensagemNotificacao
                , this.Detalhes.ToStringEmptyWhenNull(), this.Id.ToStringEmptyWhenDefault(), this.NavegarView.IsEmptyUseNull(), this.IdUsuario, this.GerarRelatorio);

        }

    }
}
