/*
 * Holds one addition of an import declaration: number, sequence, manufacturer code, discount value
 * and drawback number. The constructor sets all of them once, without validation.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens.Importacoes
{
    public class Adicao
    {
        #region Construtores + Métodos
        public Adicao(int numero, int sequencia, string codigoFabricante, decimal valorDesconto, string numeroDrawback)
        {
            Numero = numero;
            Sequencia = sequencia;
            CodigoFabricante = codigoFabricante;
            ValorDesconto = valorDesconto;
            NumeroDrawback = numeroDrawback;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// The setters are private and no method changes them, so values stay as constructed.
        /// </summary>
        public int Numero { get; private set; }
        public int Sequencia { get; private set; }
        public string CodigoFabricante { get; private set; }
        public decimal ValorDesconto { get; private set; }
        public string NumeroDrawback { get; private set; }
        #endregion
    }
}
