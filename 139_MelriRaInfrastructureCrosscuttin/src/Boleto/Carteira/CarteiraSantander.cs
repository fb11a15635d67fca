/*
 * Describes a Santander boleto carteira. The parameterless constructor only sets Banco from the
 * numeric code 33. The int constructor runs Carregar, which sets Banco to a BancoSantander and
 * maps three enum members to carteiras 101, 102 and 201, each with a letter Codigo. Tipo is empty
 * in every branch.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class CarteiraSantander : AbstractCarteira
    {
        public CarteiraSantander()
        {
            try
            {
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.Banco(33);
            }
            catch (System.Exception ex)
            {
                // Errors are rethrown as a plain Exception, with the original as InnerException.
                throw new System.Exception("Erro ao carregar objeto", ex);
            }
        }

        public CarteiraSantander(int carteira)
        {
            try
            {
                // Carregar wraps its own failures, so any error is wrapped twice.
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
                this.Banco = new MelriRa.Infrastructure.Crosscutting.Boleto.Banco.BancoSantander();
                // There is no default branch. Any other int leaves NumeroCarteira, Codigo, Tipo
                // and Descricao as they were, with only Banco replaced.
                switch ((EnumCarteirasSantander)carteira)
                {
                    case EnumCarteirasSantander.CobrancaSimplesRapidaComRegistro:
                        this.NumeroCarteira = 101;
                        this.Codigo = "ECR";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Simples Rápida COM Registro";
                        break;
                    // This branch and PenhorRapidaComRegistro both store Codigo "CSR", so
                    // NumeroCarteira (102 or 201) is what tells them apart.
                    case EnumCarteirasSantander.CobrancaSimplesSemRegistro:
                        this.NumeroCarteira = 102;
                        this.Codigo = "CSR";
                        this.Tipo = "";
                        this.Descricao = "Cobrança Simples SEM Registro";
                        break;
                    case EnumCarteirasSantander.PenhorRapidaComRegistro:
                        this.NumeroCarteira = 201;
                        this.Codigo = "CSR";
                        this.Tipo = "";
                        this.Descricao = "Penhor Rápida COM Registro";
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
