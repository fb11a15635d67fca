/*
 * Describes a Sicoob boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 756. The int constructor runs Carregar, which sets Banco to a BancoSicoob and maps
 * the enum member to carteira 1, 3 or 9. Codigo is NumeroCarteira as a string, and Tipo is always
 * empty.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraSicoob : AbstractCarteira
    {
        public CarteiraSicoob()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(756);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception that keeps the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraSicoob(int carteira)
        {
            try
            {
                // Carregar also wraps its errors, so the caller receives a double-wrapped
                // exception.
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
                // The int is cast without checking that it names a defined member. Unmatched
                // values reach default.
                switch ((EnumCarteirasSicoob)carteira)
                {
                    case EnumCarteirasSicoob.CarteiraSimples:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "";
                        this.Descricao = "Carteira Simples";
                        break;
                    case EnumCarteirasSicoob.CarteiraGarantida:
                        this.NumeroCarteira = 3;
                        this.Codigo = "3";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Garantida";
                        break;
                    case EnumCarteirasSicoob.NovaCarteiraCobranca:
                        this.NumeroCarteira = 9;
                        this.Codigo = "9";
                        this.Tipo = "";
                        this.Descricao = "Nova Carteira de Cobrança";
                        break;
                    // An unmatched int yields carteira 1 and Codigo "1" like CarteiraSimples, but
                    // with the description "Cobrança Simples" instead of "Carteira Simples".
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
