/*
 * Person summary model built on Model, holding a display name and person-type flags. It can be
 * built from an id, from a PessoaDb row or from explicit values.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Pessoa : Model
    {
        public string NomeFantasia { get; }
        public bool Fisica { get; }
        public bool Juridica { get; }
        public bool Estrangeiro { get; }

        public Pessoa(string id) : base(id)
        {
        }

        public Pessoa(PessoaDb pessoaDb) : base(pessoaDb)
        {
            // The base constructor receives the row first; a null row then leaves the name null
            // and all three flags false.
            if (pessoaDb == null) return;

            NomeFantasia = pessoaDb.NomeFantasia;
            Fisica = pessoaDb.Fisica;
            Juridica = pessoaDb.Juridica;
            Estrangeiro = pessoaDb.Estrangeiro;
        }

        public Pessoa(string objectId, string nomeFantasia, bool fisica, bool juridica, bool estrangeiro) : base(objectId)
        {
            NomeFantasia = nomeFantasia;
            Fisica = fisica;
            Juridica = juridica;
            Estrangeiro = estrangeiro;
        }
    }

    public class PessoaNull : Pessoa
    {
        /// <summary>
        /// Only the empty id is set; every other member keeps its default.
        /// </summary>
        public PessoaNull() : base(string.Empty)
        {

        }
    }
}
