/*
 * Posologia entity stored in the Posologias collection, built either directly through the
 * validating constructor or as a builder: Criar gives an empty instance, the Com* methods set
 * fields on it and return it, and Build copies those fields into a new validated instance.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias
{
    [MelriRa.Infrastructure.Crosscutting.Attribute.CollectionName("Posologias")]
    public class Posologia : Core.Entity
    {
        public virtual string Descricao { get; protected set; }

        public Posologia()
        {
        }

        public Posologia(string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
        {
            this.Ativo = ativo;
            this.Versao = versao;
            this.Id = id;

            // A Build call also runs this check on the values set through the Com* methods, which
            // set them unchecked.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(this.Descricao), this.GetType().Name));
            this.Descricao = descricao;

            // A null separator splits on whitespace, so "1 comprimido ao dia" yields four words.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split((char[])null));
        }

        public static Posologia Criar()
        {
            return new Posologia();
        }

        public virtual Posologia ComId(string id)
        {
            ObjectId parsedid;
            // The TryParse result is ignored, so an unparsable id raises no error.
            ObjectId.TryParse(id, out parsedid);
            this.Id = parsedid;
            return this;
        }

        public virtual Posologia ComVersao(TimeSpan versao)
        {
            this.Versao = versao;
            return this;
        }

        public virtual Posologia ComAtivo(bool ativo)
        {
            this.Ativo = ativo;
            return this;
        }

        public virtual Posologia ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual Posologia Build()
        {
            return new Posologia(this.Descricao, this.Ativo, this.Versao, this.Id);
        }
    }
}
