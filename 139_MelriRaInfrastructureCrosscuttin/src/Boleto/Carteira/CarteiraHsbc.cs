/*
 * Describes the HSBC boleto carteira; the type is internal and sealed, so only code in the same
 * assembly can create it. The parameterless constructor sets Banco from the numeric code 399. The
 * int constructor runs Carregar, which sets Banco to a BancoHsbc and stores the fixed carteira
 * values NumeroCarteira 1, Codigo "CSB", empty Tipo and an HSBC simple-collection description.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    internal sealed class CarteiraHsbc : AbstractCarteira
    {
        public CarteiraHsbc()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(399);
            }
            catch (System.Exception ex)
            {
                // Errors are rethrown as a plain Exception with the original as InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraHsbc(int carteira)
        {
            try
            {
                // Carregar wraps its own errors, so any failure reaches the caller wrapped twice.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoHsbc();
                this.NumeroCarteira = 1;
                this.Codigo = "CSB";
                this.Tipo = "";
                this.Descricao = "CSB Cobrança Simples HSBC";
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }
    }
}
