/*
 * Describes a Daycoval boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 707. The int constructor runs Carregar, which sets Banco to a BancoDaycoval and
 * chooses carteira 19 or 112. Codigo is NumeroCarteira as a string in each branch, and Tipo and
 * Descricao are left empty.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraDaycoval : AbstractCarteira
    {
        public CarteiraDaycoval()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(707);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception, with the original as InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraDaycoval(int carteira)
        {
            try
            {
                // Carregar wraps its own errors, so the caller sees a double-wrapped exception.
                this.Carregar(carteira);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        private void Carregar(int carteira)
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoDaycoval();
                // Any int is accepted by the cast. Values that match neither member fall to
                // default.
                switch ((EnumCarteirasDaycoval)carteira)
                {
                    case EnumCarteirasDaycoval.CarteiraCobranca19:
                        this.NumeroCarteira = 19;
                        this.Codigo = "19";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;

                    // Codigo has three digits here but two for carteira 19, so its length varies
                    // between branches.
                    case EnumCarteirasDaycoval.CarteiraCobranca112:
                        this.NumeroCarteira = 112;
                        this.Codigo = "112";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;

                    // An unmatched int is treated as carteira 19, the same as CarteiraCobranca19.
                    default:
                        this.NumeroCarteira = 19;
                        this.Codigo = "19";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
