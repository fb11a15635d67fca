/*
 * Records a card payment's brand name, authorization number and debit flag, set only by the
 * constructors and read-only afterwards.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class EspeciePagamentoCartao
    {
        /// <summary>
        /// Used when no card data exists; both strings start empty instead of null.
        /// </summary>
        public EspeciePagamentoCartao(bool debito){
            Bandeira = string.Empty;
            NumeroAutorizacao = string.Empty;
            Debito = debito;
        }
        public EspeciePagamentoCartao(Card card, bool debito){
            // Codes 1 to 4 and 99 map to brand names; any other code leaves Bandeira unassigned,
            // so it stays null.
            switch (card.tBand)
            {
                case 1:
                    Bandeira = "Visa";
                    break;
                case 2:
                    Bandeira = "Mastercard";
                    break;
                case 3:
                    Bandeira = "American Express";
                    break;
                case 4:
                    Bandeira = "Sorocred";
                    break;
                case 99:
                    Bandeira = "Outros";
                    break;
            }
            // The authorization code is copied exactly as given, without checks.
            NumeroAutorizacao = card.cAut;
            Debito = debito;
        }

        public string Bandeira { get; private set; }
        public string NumeroAutorizacao { get; private set; }
        public bool Debito { get; private set; }
    }
}
