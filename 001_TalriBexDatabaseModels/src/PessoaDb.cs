/*
 * Read-only view of a person: trade name, three independent flags (natural person, legal entity,
 * foreigner), an integer commission type and whether the person is valid for boleto use.
 */
namespace TalriBex.Database.Models
{
    public class PessoaDb : BaseDb
    {
        public PessoaDb()
        {
        }

        /// <summary>
        /// The three flags are stored as given. Nothing here stops more than one of them, or none,
        /// from being true.
        /// </summary>
        public PessoaDb(string objectId, int identificador, string nomeFantasia, bool fisica, bool juridica, bool estrangeiro, int tipoComissao, bool pessoaParaBoletoValida) : base(objectId, identificador)
        {
            NomeFantasia = nomeFantasia;
            Fisica = fisica;
            Juridica = juridica;
            Estrangeiro = estrangeiro;
            TipoComissao = tipoComissao;
            PessoaParaBoletoValida = pessoaParaBoletoValida;
        }

        public string NomeFantasia { get; private set; }
        public bool Fisica { get; private set; }
        public bool Juridica { get; private set; }
        public bool Estrangeiro { get; private set; }
        public int TipoComissao { get; private set; }
        public bool PessoaParaBoletoValida { get; private set; }
    }
}
