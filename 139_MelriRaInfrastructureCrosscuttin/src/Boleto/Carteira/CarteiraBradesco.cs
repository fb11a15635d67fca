/*
 * Describes a Bradesco boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 237. The int constructor runs Carregar, which sets Banco to a BancoBradesco and
 * maps the enum member to carteira 2, 3, 6 or 9. Codigo is always the two-digit zero-padded form
 * of NumeroCarteira, for example 6 → "06".
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraBradesco : AbstractCarteira
    {
        public CarteiraBradesco()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(237);
            }
            catch (System.Exception ex)
            {
                // Errors are rethrown as a plain Exception that keeps the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraBradesco(int carteira)
        {
            try
            {
                // Carregar already wraps its failures, so a caller sees the original exception two
                // InnerExceptions down.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoBradesco();
                // The int is cast without any range check. Values that match no listed member end
                // up in default.
                switch ((EnumCarteirasBradesco)carteira)
                {
                    case EnumCarteirasBradesco.Carteira02:
                        this.NumeroCarteira = 2;
                        this.Codigo = "02";
                        this.Tipo = "";
                        // Tipo and Descricao are empty strings in every branch of this switch.
                        this.Descricao = "";
                        break;

                    case EnumCarteirasBradesco.Carteira03:
                        this.NumeroCarteira = 3;
                        this.Codigo = "03";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;

                    case EnumCarteirasBradesco.Carteira06:
                        this.NumeroCarteira = 6;
                        this.Codigo = "06";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;

                    case EnumCarteirasBradesco.Carteira09:
                        this.NumeroCarteira = 9;
                        this.Codigo = "09";
                        this.Tipo = "";
                        this.Descricao = "";
                        break;

                    // Unknown values fall back to carteira 9 with the same fields as Carteira09,
                    // so the resulting object cannot show whether the input was valid.
                    default:
                        this.NumeroCarteira = 9;
                        this.Codigo = "09";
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
