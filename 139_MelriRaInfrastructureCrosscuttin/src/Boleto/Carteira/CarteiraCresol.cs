/*
 * Describes a Cresol boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 133. The int constructor runs Carregar, which sets Banco to a BancoCresol. Both of
 * Carregar's branches give carteira 9 with Tipo "S".
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraCresol : AbstractCarteira
    {
        public CarteiraCresol()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(133);
            }
            catch (System.Exception ex)
            {
                // Errors are rethrown as a plain Exception that keeps the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraCresol(int carteira)
        {
            try
            {
                // Carregar also wraps its failures, so the caller gets two layers of wrapping.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoCresol();
                // The int is cast without validation. Only CobrancaComRegistro has its own case.
                switch ((EnumCarteirasCresol)carteira)
                {
                    case EnumCarteirasCresol.CobrancaComRegistro:
                        this.NumeroCarteira = 9;
                        // Enum ToString gives the member name, so Codigo is "CobrancaComRegistro"
                        // here, while default stores "9".
                        this.Codigo = EnumCarteirasCresol.CobrancaComRegistro.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasCresol.CobrancaComRegistro);
                        break;

                    // An unmatched int still yields carteira 9, with Codigo "9" and a literal
                    // description instead of RetornarDescricao.
                    default:
                        this.NumeroCarteira = 9;
                        this.Codigo = "9";
                        this.Tipo = "S";
                        this.Descricao = "Cobrança com registro";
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
