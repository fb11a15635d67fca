/*
 * Carries a cashback transfer: source and destination people, an amount, and a donation flag.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class TransferenciaCashbackDto
    {
        /// <summary>
        /// Both people default to PessoaDtoNull instances, so an unset side is a placeholder object
        /// and not null.
        /// </summary>
        private PessoaDto pessoaOrigemReferencia = new PessoaDtoNull();
        public PessoaDto PessoaOrigemReferencia
        {
            get { return pessoaOrigemReferencia; }
            set { pessoaOrigemReferencia = value; }
        }
        private PessoaDto pessoaDestinoReferencia = new PessoaDtoNull();
        public PessoaDto PessoaDestinoReferencia
        {
            get { return pessoaDestinoReferencia; }
            set { pessoaDestinoReferencia = value; }
        }
        /// <summary>
        /// Valor and Doacao have no defaults of their own, so they start as zero and false.
        /// </summary>
        public decimal Valor { get; set; }
        public bool Doacao { get; set; }
    }
}
