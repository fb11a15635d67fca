/*
 * Plays an order through the micro terminal's step machine without hardware. A subclass feeds keys
 * from a queue, ignores display output and returns a fixed scale reply, while Passos chains a
 * number step, a product step and a message step. The first test types a table, a
 * quantity-times-code item and a weighed item, then checks the order raised by
 * ConcluiuPedidoEvent. The second calls single steps to check what they reject.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;
using Xunit;
using TerminalBase = MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.MicroTerminal;

namespace Suite.Tests.MicroTerminal
{
    public class MicroTerminalTests
    {
        private static readonly ProdutoMicroTerminal Refrigerante =
            new ProdutoMicroTerminal("r", "7", "7894900011517", "Refrigerante lata", "\\\\bar\\impressora", false, 3, "i1", "UN", true, 5m, 0m);

        /// <summary>
        /// Picanha, code 8 in KG with 0.05 as its last argument, is the item weighed with the scale
        /// reply of the first test.
        /// </summary>
        private static readonly ProdutoMicroTerminal Picanha =
            new ProdutoMicroTerminal("p", "8", "2000008000000", "Picanha", "\\\\cozinha\\impressora", true, 2, "i2", "KG", false, 89.9m, 0.05m);

        /// <summary>
        /// The terminal's keyboard, display and serial line played by the test: keys are read one per
        /// poll, and the scale answers with the reply the test gives.
        /// </summary>
        private class TerminalDeTeste : TerminalBase
        {
            /// <summary>
            /// Keys waiting to be read; ObterDadosTeclado hands out one per call and an empty
            /// string once the queue is drained.
            /// </summary>
            private readonly Queue<string> _teclas = new Queue<string>();

            public TerminalDeTeste(MtConfiguracao configuracao) : base(0, configuracao)
            {
            }

            public string RespostaBalanca { get; set; } = string.Empty;

            /// <summary>
            /// Each key is queued and CapturarTecla is called at once, so the base class reads and
            /// handles it before the next key is queued.
            /// </summary>
            public void Digitar(params string[] teclas)
            {
                foreach (var tecla in teclas)
                {
                    _teclas.Enqueue(tecla);
                    CapturarTecla();
                }
            }

            protected override IDictionary<string, string> Teclas => new Dictionary<string, string>();
            protected override string ObterDadosTeclado() => _teclas.Count > 0 ? _teclas.Dequeue() : string.Empty;
            protected override void EscreverCaractereDisplay(char caractere) { }
            protected override void EscreverDisplay(string informacao) { }
            protected override void ApagarCaractere() { }
            protected override void LimparDisplay() { }
            protected override void PosicionarCursorDisplay(int linha, int coluna = 0) { }
            protected override void EnviarDadosSerialBalanca(byte[] bytes) { }
            /// <summary>
            /// Every serial read returns the same reply, so every weighing gets the same value.
            /// </summary>
            protected override string ObterDadosSerial() => RespostaBalanca;
        }

        [Fact]
        public void An_order_typed_on_the_terminal_holds_its_table_a_typed_quantity_and_a_weighed_item_less_the_tare()
        {
            // Number limit 50 with no blocked tables, two products, then a closing message step.
            var passos = new Passos(new List<MtPasso>
            {
                new MtPassoNumero(new MesaContaClienteBloqueadaMicroTerminal[0], 50),
                new MtPassoProduto(new[] { Refrigerante, Picanha }),
                new MtPassoMensagem()
            });
            var terminal = new TerminalDeTeste(new MtConfiguracao(FabricantesMicroTerminal.Gertec, "127.0.0.1", BalancaTipo.Marcas.Alnolor, BalancaTipo.Modelos.Default, "COM1", "Nenhuma", passos))
            {
                RespostaBalanca = "\u0002 01250\u0003"
            };
            Pedido concluido = null;
            terminal.ConcluiuPedidoEvent += (_, pedido) => concluido = pedido;

            // Table 12 comes first; then 3 * 7 orders three of code 7, and code 8 alone brings a
            // weighing. The last Enter on the message step completes the order and raises the
            // event.
            terminal.Digitar("1", "2", "Enter");
            terminal.Digitar("3", "*", "7", "Enter");
            terminal.Digitar("8", "Enter");
            terminal.Digitar("Enter");

            Assert.Equal(12, concluido.Numero);
            Assert.Equal(new[] { "7 3.000", "8 1.200" }, concluido.Itens.Select(item => $"{item.Produto.CodigoInterno} {item.Quantidade.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)}"));
            // After completing an order, the steps return to the first step, ready for the next
            // order.
            Assert.IsType<MtPassoNumero>(passos.Corrente);
        }

        [Fact]
        public void The_steps_refuse_a_number_over_the_limit_a_blocked_table_and_an_unknown_code()
        {
            var numero = new MtPassoNumero(new[] { new MesaContaClienteBloqueadaMicroTerminal(7) }, 50);
            var garcom = new MtPassoGarcom(new[] { new VendedorGarcom("v", "Ana", 7, 10m) });
            var produto = new MtPassoProduto(new[] { Refrigerante });

            // 51 is above the limit of 50.
            Assert.Throws<MicroTerminalNumeroForaLimiteDefinido>(() => numero.SetarSegundaLinha("51"));
            Assert.Throws<MicroTerminalMesaContaBloqueada>(() => numero.SetarSegundaLinha("7"));
            numero.SetarSegundaLinha("07");
            // The waiter code 007 finds the waiter with code 7.
            garcom.SetarSegundaLinha("007");
            Assert.Equal("Ana", garcom.VendedorGarcom.Nome);
            produto.SetarSegundaLinha("7894900011517");
            Assert.Same(Refrigerante, produto.Produto);
            // A code that matches no product is refused.
            Assert.Throws<MicroTerminalCodigoInvalidoException>(() => produto.SetarSegundaLinha("99"));
        }
    }
}
