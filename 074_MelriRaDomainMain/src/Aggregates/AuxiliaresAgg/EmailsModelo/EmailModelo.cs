using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo
{
    /// <summary>
    /// Classe que possui os models de emails, para serem enviados para os clientes
    /// </summary>
    [CollectionName("EmailsModelo")]
    public class EmailModelo : Entity
    {
        #region Construtor

        /// <summary>
        /// Descricao, Assunto and Corpo must each have at least one character. EmailParaResposta is
        /// not checked and may be null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailModelo(string descricao, string assunto, string corpo, string emailParaResposta, 
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : 
            base(ativo, versao, id)
        {
            // The checks run before any property is set, so a failed assertion leaves no partly
            // filled object for the caller to use. The message names the field and the type, for
            // example "Descricao" and EmailModelo.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentLength(assunto, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Assunto", GetType().Name));
            AssertionConcern.AssertArgumentLength(corpo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Corpo", GetType().Name));

            this.Descricao = descricao;
            this.Assunto = assunto;
            this.Corpo = corpo;
            this.EmailParaResposta = emailParaResposta;
            // Split() with no arguments breaks the text at every whitespace character. Runs of
            // spaces therefore yield empty entries: "Boas  vindas" gives "Boas", "", "vindas".
            // This must run after Descricao is set, since it reads the property.
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        #endregion

        #region Propriedades
        
        /// <summary>
        /// Descrição do conteúdo do email que será enviado, seria o alimento de busca para aparecer na tela o email que deseja ser enviado
        /// </summary>
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Subject line of the e-mail. It is checked by the constructor to be non-empty.
        /// </summary>
        public virtual string Assunto { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Message body of the e-mail. It is checked by the constructor to be non-empty.
        /// </summary>
        public virtual string Corpo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Reply address for the e-mail. The constructor never checks it.
        /// </summary>
        public virtual string EmailParaResposta { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        #endregion
        #region Construtor Proxy ORM

        /// <summary>
        /// Construtor vazio para utilização do Proxy do mongo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmailModelo() { }

        #endregion
    }
}
