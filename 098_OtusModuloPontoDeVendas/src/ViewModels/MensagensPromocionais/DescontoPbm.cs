using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional que representa o valor total do desconto do programa de beneficio a medicamentos.
    /// </summary>
    public class DescontoPbm : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// Created empty. Only the result of ComValor holds the savings line.
        /// </summary>
        private DescontoPbm() { }
        private DescontoPbm(decimal valor)
        {
            Valor = valor;

            // Printed in currency format with two decimals, using the current culture.
            AdicionarLinha($"Você economizou: {Valor:c2}");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 11;

        /// <summary>
        /// O valor total do desconto do programa de beneficio a medicamentos.
        /// </summary>
        public decimal Valor { get; private set; }

        public static DescontoPbm Criar()
        {
            return new DescontoPbm();
        }

        /// <summary>
        /// Returns a new instance with the line. The caller must use the returned value.
        /// </summary>
        public DescontoPbm ComValor(decimal valor)
        {
            Valor = valor;

            return new DescontoPbm(valor);
        }
    }
}
