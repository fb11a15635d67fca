/*
 * Describes a Banese boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 47. The int constructor runs Carregar, which sets Banco to a bank-specific object
 * and fills NumeroCarteira, Codigo, Tipo and Descricao from the matching enum member. Callers that
 * need the carteira fields must use the int constructor.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraBanese : AbstractCarteira
    {
        public CarteiraBanese()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(47);
            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraBanese(int carteira)
        {
            try
            {
                // Carregar wraps its own failures as well, so an error raised inside it reaches
                // the caller wrapped twice.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoSicoob();
                // The cast accepts any int, whether or not it is a defined member. A value that
                // matches neither case falls to default, which gives carteira 1 and Codigo "1"
                // like CarteiraSimples, but with the description "Cobrança Simples".
                switch ((EnumCarteirasBanese)carteira)
                {
                    case EnumCarteirasBanese.CarteiraSimples:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "";
                        this.Descricao = "Carteira Simples";
                        break;
                    case EnumCarteirasBanese.CarteiraDescontada:
                        this.NumeroCarteira = 4;
                        this.Codigo = "4";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Descontada";
                        break;
                    default:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Simples";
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
