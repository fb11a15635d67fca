/*
 * Builds fuel dispensing reference lines from a nozzle number, initial and final encerrante
 * readings, and volume. The Com methods change this instance and return it. Build then creates a
 * new instance whose lines come from the collected values, while the builder itself holds no
 * lines. The "#CF" line is present on every built instance. A "#CC" line follows only when the
 * item is cancelled.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class ReferenciaSistemaAbastecimentoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private bool _itemCancelado;
        private decimal _encerranteInicial;
        private decimal _encerranteFinal;
        private decimal _litros;
        private int _numeroBico;
        private bool _cupomAutomatico;
        private bool _cupomManual;

        /// <summary>
        /// Leaves the flags false and the numbers zero; Criar returns this empty builder.
        /// </summary>
        protected ReferenciaSistemaAbastecimentoMensagemPromocional()
        {
        }

        /// <summary>
        /// The values are used only to write lines and are not copied into the new instance's
        /// fields.
        /// </summary>
        protected ReferenciaSistemaAbastecimentoMensagemPromocional(int numeroBico, decimal encerranteInicial,
            decimal encerranteFinal, decimal litros, bool itemCancelado, bool cupomAutomatico, bool cupomManual)
        {
            // Nozzle 3, EI 1234.5, EF 1254.5 and 20 litres give ":B03 EI0001234.500 EF0001254.500
            // V20.000". The decimal mark follows the current culture, and readings wider than
            // seven integer digits print whole.
            var referencia = $":B{numeroBico:00} EI{encerranteInicial:0000000.000} EF{encerranteFinal:0000000.000} V{litros:0.000}";
            var finalizadora = $"#CF{referencia}";

            // When both flags are set, the suffixes append in order, producing "AM".
            if (cupomAutomatico)
                finalizadora += "A";
            
            if (cupomManual)
                finalizadora += "M";
            
            AdicionarLinha(finalizadora);

            // The cancellation line reuses the same reference text without the A or M suffixes.
            if (itemCancelado)
                AdicionarLinha($"#CC{referencia}");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 2;

        public static ReferenciaSistemaAbastecimentoMensagemPromocional Criar()
        {
            return new ReferenciaSistemaAbastecimentoMensagemPromocional();
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComItemCancelado(bool itemCancelado)
        {
            _itemCancelado = itemCancelado;
            return this;
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComEncerranteInicial(decimal encerranteInicial)
        {
            _encerranteInicial = encerranteInicial;
            return this;
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComEncerranteFinal(decimal encerranteFinal)
        {
            _encerranteFinal = encerranteFinal;
            return this;
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComLitros(decimal litros)
        {
            _litros = litros;
            return this;
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComNumeroBico(int numeroBico)
        {
            _numeroBico = numeroBico;
            return this;
        }

        /// <summary>
        /// Takes no argument and only sets the flag to true, whereas ComCupomManual accepts the
        /// value to store.
        /// </summary>
        public ReferenciaSistemaAbastecimentoMensagemPromocional ComCupomAutomatico()
        {
            _cupomAutomatico = true;
            return this;
        }

        public ReferenciaSistemaAbastecimentoMensagemPromocional ComCupomManual(bool cupomManual)
        {
            _cupomManual = cupomManual;
            return this;
        }

        /// <summary>
        /// Returns a new instance and leaves this builder's fields unchanged, so the builder can be
        /// reused.
        /// </summary>
        public ReferenciaSistemaAbastecimentoMensagemPromocional Build()
        {
            return new ReferenciaSistemaAbastecimentoMensagemPromocional(_numeroBico, _encerranteInicial,
                _encerranteFinal, _litros, _itemCancelado, _cupomAutomatico, _cupomManual);
        }

    }
}
