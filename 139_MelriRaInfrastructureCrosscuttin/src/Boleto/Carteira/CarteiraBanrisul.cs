/*
 * Describes a Banrisul boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 41. The int constructor runs Carregar, which picks the enum member, sets Banco to a
 * BancoBanrisul and fills the carteira fields. Named members take their Codigo from the member
 * name and their Descricao from Utils.RetornarDescricao. The fallback branch uses literal strings.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraBanrisul : AbstractCarteira
    {
        public CarteiraBanrisul()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(41);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception, with the original kept as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraBanrisul(int carteira)
        {
            try
            {
                // Carregar wraps its own errors too, so a failure reaches the caller under two
                // layers of "Erro ao carregar objeto".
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoBanrisul();
                // The int is cast without validation, so any value with no matching member goes to
                // the default branch.
                switch ((EnumCarteirasBanrisul)carteira)
                {
                    case EnumCarteirasBanrisul.CobrancaSimples:
                        this.NumeroCarteira = 1;
                        // Enum ToString yields the member name, so Codigo holds "CobrancaSimples"
                        // rather than a digit. Code that needs the numeric form should read
                        // NumeroCarteira.
                        this.Codigo = EnumCarteirasBanrisul.CobrancaSimples.ToString();
                        // Tipo is "S" in every branch, the default included.
                        this.Tipo = "S";
                        // The description text comes from Utils.RetornarDescricao for this member
                        // and is not written here.
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasBanrisul.CobrancaSimples);
                        break;
                    case EnumCarteirasBanrisul.CobrancaVinculada:
                        this.NumeroCarteira = 2;
                        this.Codigo = EnumCarteirasBanrisul.CobrancaVinculada.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasBanrisul.CobrancaVinculada);
                        break;
                    case EnumCarteirasBanrisul.CobrancaCaucionada:
                        this.NumeroCarteira = 3;
                        this.Codigo = EnumCarteirasBanrisul.CobrancaCaucionada.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasBanrisul.CobrancaCaucionada);
                        break;
                    case EnumCarteirasBanrisul.CobrancaDescontada:
                        this.NumeroCarteira = 4;
                        this.Codigo = EnumCarteirasBanrisul.CobrancaDescontada.ToString();
                        this.Tipo = "S";
                        this.Descricao = Utils.RetornarDescricao(EnumCarteirasBanrisul.CobrancaDescontada);
                        break;
                    // For an unmatched int this gives carteira 1, like CobrancaSimples, but Codigo
                    // becomes the digit "1" instead of the member name. Descricao is also the
                    // literal "Cobrança simples" rather than the RetornarDescricao value.
                    default:
                        this.NumeroCarteira = 1;
                        this.Codigo = "1";
                        this.Tipo = "S";
                        this.Descricao = "Cobrança simples";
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
