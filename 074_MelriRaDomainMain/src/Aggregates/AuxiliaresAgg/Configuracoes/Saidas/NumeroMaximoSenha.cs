/*
 * Holds one integer setting on the Inteiro base, built either from a caller's number with a fixed
 * label or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroMaximoSenha : Inteiro
    {
        public NumeroMaximoSenha(int valor) : base(valor, "Informe o número máximo da senha de retirada do pedido")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao, letting the base fill in the default.
        /// </summary>
        public NumeroMaximoSenha()
        {
            SetValorPadrao(this);
        }
    }
}
