/*
 * Describes an Intermedium boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 77. The int constructor runs Carregar, which sets Banco to a BancoIntermedium and
 * fills the carteira fields for a single supported member.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraIntermedium : AbstractCarteira
    {
        public CarteiraIntermedium()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(77);
            }
            catch (System.Exception ex)
            {
                // Failures are rethrown as a plain Exception that keeps the original as
                // InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraIntermedium(int carteira)
        {
            try
            {
                // Carregar wraps its errors too, giving two layers of wrapping.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoIntermedium();
                // This switch has one case and no default. For any other int, Banco is still
                // replaced, but NumeroCarteira, Codigo, Tipo and Descricao keep whatever values
                // they held before.
                switch ((EnumCarteirasIntermedium)carteira)
                {
                    case EnumCarteirasIntermedium.EscritualEletronicaSimples:
                        this.NumeroCarteira = 112;
                        // Codigo is the letter "I" and Tipo is "E", so Codigo does not match the
                        // carteira number 112.
                        this.Codigo = "I";
                        this.Tipo = "E";
                        this.Descricao = "Escritural eletrônica simples";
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
