/*
 * Pairs an Id with a Chave string as settable data.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class NfRef
    {
        public int Id { get; set; }
        public string Chave { get; set; }
    }
}
