/*
 * Collects the data for one WhatsApp share through chained setters and hands it all to the
 * CompartilhamentoWhatsApp constructor in Build. Each Com method stores one value and returns this
 * same builder, so the calls can come in any order and a later call for the same field overwrites
 * the earlier one. A field that is never set reaches the entity with its default value: null for
 * strings and the schedule date, the default ObjectId, and the zero value of each enum. Ativo,
 * Versao and Id are inherited from FactoryEntityBase and are forwarded together with the builder's
 * own fields.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp
{
    public class CompartilhamentoWhatsAppBuilder : FactoryEntityBase<CompartilhamentoWhatsAppBuilder>
    {
        #region Construturores

        /// <summary>
        /// A new builder starts active at version zero, and Build passes these values to the entity
        /// unless they are changed before it is called.
        /// </summary>
        public CompartilhamentoWhatsAppBuilder()
        {
            Ativo = true;
            Versao = 0;
        }

        #endregion

        #region Fields

        private ObjectId                    pessoaReferencia;
        private TipoMensagemWhatsApp        tipoMensagem;
        private string                      telefone;
        private string                      nomeArquivo;
        private string                      base64Arquivo;
        private TipoArquivoWhatsApp         tipoArquivoWhatsApp;
        private TipoMidiaWhatsApp           tipoMidia;
        private string                      mensagem;
        private string                      cpfCnpjEmitente;
        /// <summary>
        /// Nullable, so a share that is never scheduled passes null to the entity; only
        /// ComDataAgendamento assigns it.
        /// </summary>
        private DateTime?                   dataAgendamento;
        private string                      chaveEvento;

        #endregion

        #region Methods

        public virtual CompartilhamentoWhatsAppBuilder ComPessoaReferencia(ObjectId pessoaReferencia)
        {
            this.pessoaReferencia = pessoaReferencia;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComTipoMensagem(TipoMensagemWhatsApp tipoMensagem)
        {
            this.tipoMensagem = tipoMensagem;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComTelefone(string telefone)
        {
            this.telefone = telefone;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComNomeArquivo(string nomeArquivo)
        {
            this.nomeArquivo = nomeArquivo;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComBase64Arquivo(string base64Arquivo)
        {
            this.base64Arquivo = base64Arquivo;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComTipoArquivoWhatsApp(TipoArquivoWhatsApp tipoArquivoWhatsApp)
        {
            this.tipoArquivoWhatsApp = tipoArquivoWhatsApp;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComTipoMidiaWhatsApp(TipoMidiaWhatsApp tipoMidia)
        {
            this.tipoMidia = tipoMidia;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComMensagem(string mensagem)
        {
            this.mensagem = mensagem;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComCpfCnpjEmitente(string cpfCnpjEmitente)
        {
            this.cpfCnpjEmitente = cpfCnpjEmitente;
            return this;
        }

        /// <summary>
        /// Takes a non-nullable DateTime, so once a date has been set, this builder has no way to
        /// clear it back to null.
        /// </summary>
        public virtual CompartilhamentoWhatsAppBuilder ComDataAgendamento(DateTime dataAgendamento)
        {
            this.dataAgendamento = dataAgendamento;
            return this;
        }

        public virtual CompartilhamentoWhatsAppBuilder ComChaveEvento(string chaveEvento)
        {
            this.chaveEvento = chaveEvento;
            return this;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each call builds a new entity from the current field values, so two calls give two
        /// separate objects carrying the same Id. The arguments are positional and must follow the
        /// entity constructor's order, with the inherited Ativo, Versao and Id placed before
        /// chaveEvento, which comes last.
        /// </summary>
        public virtual CompartilhamentoWhatsApp Build()
        {
             return new CompartilhamentoWhatsApp(
                        pessoaReferencia,
                        tipoMensagem,
                        telefone,
                        nomeArquivo,
                        base64Arquivo,
                        tipoArquivoWhatsApp,
                        tipoMidia,
                        mensagem,
                        cpfCnpjEmitente,
                        dataAgendamento,
                        Ativo,
                        Versao,
                        Id,
                        chaveEvento);
        }

        #endregion

    }
}
