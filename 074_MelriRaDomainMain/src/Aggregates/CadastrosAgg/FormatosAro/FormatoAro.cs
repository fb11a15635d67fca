/*
 * Entity with a required text description and an optional image. The full constructor validates
 * the description, turns an empty image into null and passes the description's words to
 * AdicionarInformacaoPesquisa; the parameterless constructor sets nothing and runs no check.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormatosAro
{
    [CollectionName("FormatosAro")]
    public class FormatoAro : Core.Entity
    {
        #region [ Constructors ]
        public FormatoAro(string descricao,
                          byte[] imagem = null,
                          bool ativo = true,
                          TimeSpan versao = new TimeSpan(),
                          ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Descricao", this.GetType().Name));

            Descricao = descricao;

            // Null and zero-length images are both stored as null, so readers only need to test
            // Imagem for null.
            Imagem = imagem ?? new byte[] { };

            if (Imagem.Length == 0)
                Imagem = null;

            // Split() with no arguments breaks on whitespace, so "Oval Largo" yields ["Oval",
            // "Largo"].
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }

        public FormatoAro()
        {
        }
        #endregion

        #region [ Properties ]
        public virtual string Descricao { get; protected set; }
        public virtual byte[] Imagem { get; protected set; }
        #endregion
    }
}
