/*
 * Describes a Safra boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 422. The int constructor runs Carregar, which sets Banco to a BancoSafra and
 * chooses carteira 1 or 2. Tipo is empty in all branches.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraSafra : AbstractCarteira
    {
        public CarteiraSafra()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(422);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception that keeps the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraSafra(int carteira)
        {
            try
            {
                // Carregar wraps its errors as well, so the caller sees two layers of wrapping.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoSafra();
                // The cast accepts any int. Values matching neither member go to default.
                switch ((EnumCarteirasSafra)carteira)
                {
                    case EnumCarteirasSafra.CobrancaSimples:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Simples";
                        break;

                    case EnumCarteirasSafra.CobrancaVinculada:
                        this.NumeroCarteira = 2;
                        this.Codigo = "3";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Vinculada";
                        break;

                    // An unmatched int gives the same fields as CobrancaSimples: carteira 1,
                    // Codigo "1" and "Cobrança Simples".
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
