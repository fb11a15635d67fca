/*
 * Integer setting for the lowest number used for order pickup passwords.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroMinimoSenha : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro
    {
        public NumeroMinimoSenha(int valor) : base(valor, "Informe o número mínimo da senha de retirada do pedido")
        {
        }

        public NumeroMinimoSenha()
        {
            // Defaults to 1 when built without arguments; the int constructor hands its value to
            // Inteiro unchanged.
            this.Valor = 1;
        }
    }
}
