/*
 * A stored message template made of a description and a message text, kept in the collection named
 * by the attribute. The main constructor hands ativo, versao and id to Entity. It then rejects an
 * empty description or message and registers the description's words for searching. The empty
 * constructor, meant for the ORM, does none of this.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo
{
    [CollectionName("MensagensWhatsappModelo")]
    public class MensagemWhatsappModelo : Entity
    {
        #region Propriedades
        private string _descricao;
        private string _mensagem;

        public virtual string Descricao
        {
            get { return _descricao; }
            protected set { _descricao = value; }
        }
        public virtual string Mensagem
        {
            get { return _mensagem; }
            protected set { _mensagem = value; }
        }
        #endregion Propriedades
         
        #region Construtores

        public MensagemWhatsappModelo(string descricao, string mensagem, bool ativo = true, TimeSpan versao = default(TimeSpan), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(ativo, versao, id)
        {
            // A minimum length of 1 makes an empty string fail the check, for both fields.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentLength(mensagem, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Mensagem", GetType().Name));
            Descricao = descricao;
            Mensagem = mensagem;
            // Split() with no arguments breaks on whitespace, so "Boas vindas" gives ["Boas",
            // "vindas"]; two spaces in a row add an empty entry between the words.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        #region Construtores adicionais para uso da ORM
        public MensagemWhatsappModelo() { }
        #endregion
        #endregion
    }
}
