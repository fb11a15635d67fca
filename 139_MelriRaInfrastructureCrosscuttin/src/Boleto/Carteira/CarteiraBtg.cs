/*
 * Describes a BTG boleto carteira. The parameterless constructor only sets Banco from the numeric
 * code 208. The int constructor runs Carregar, which sets Banco to a BancoBtg and maps the enum
 * member to one of six carteiras, numbered 1 to 6. In every branch Codigo is NumeroCarteira
 * written as a string, Tipo is empty, and Descricao is a fixed Portuguese label.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraBtg : AbstractCarteira
    {
        public CarteiraBtg()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(208);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception, with the original as InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraBtg(int carteira)
        {
            try
            {
                // Carregar wraps its own errors, so a failure here is wrapped a second time.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoBtg();
                // The cast does not check that the int names a member, so unmatched values go to
                // default.
                switch ((EnumCarteirasBtg)carteira)
                {
                    // Codigo mirrors NumeroCarteira. For example, CobrancaVendor gives
                    // NumeroCarteira 5 and Codigo "5".
                    case EnumCarteirasBtg.CobrancaSimples:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Simples";
                        break;
                    case EnumCarteirasBtg.CobrancaVinculada:
                        this.NumeroCarteira = 2;
                        this.Codigo = "2";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Vinculada";
                        break;
                    case EnumCarteirasBtg.CobrancaCaucionada:
                        this.NumeroCarteira = 3;
                        this.Codigo = "3";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Caucionada";
                        break;
                    case EnumCarteirasBtg.CobrancaDescontada:
                        this.NumeroCarteira = 4;
                        this.Codigo = "4";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Descontada";
                        break;
                    case EnumCarteirasBtg.CobrancaVendor:
                        this.NumeroCarteira = 5;
                        this.Codigo = "5";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Vendor";
                        break;
                    case EnumCarteirasBtg.CobrancaCessao:
                        this.NumeroCarteira = 6;
                        this.Codigo = "6";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Cessão";
                        break;
                    // An unmatched int produces exactly the same fields as CobrancaSimples:
                    // carteira 1, Codigo "1" and "Cobrança Simples".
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
