/*
 * A payment method shown for a POS terminal, made up of only a description. It uses the same
 * fluent builder as the other local records: ComDescricao sets the value on the receiver and
 * returns a fresh copy. ToString returns that description, so bound lists display it, and it is
 * null until ComDescricao is called.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class MeioPagamentoTerminalPosLocal
    {
        private MeioPagamentoTerminalPosLocal() { }
        private MeioPagamentoTerminalPosLocal(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; protected set; }

        protected MeioPagamentoTerminalPosLocal Build()
        {
            return new MeioPagamentoTerminalPosLocal
                (
                Descricao
                );
        }

        public static MeioPagamentoTerminalPosLocal Criar() => new MeioPagamentoTerminalPosLocal();

        public MeioPagamentoTerminalPosLocal ComDescricao(string descricao)
        {
            Descricao = descricao;

            return Build();
        }

        public override string ToString()
        {
            return Descricao;
        }
    }
}
