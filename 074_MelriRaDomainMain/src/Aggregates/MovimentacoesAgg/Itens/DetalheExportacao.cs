/*
 * Holds the export details of a movement item: a drawback number, an export registration number,
 * an NFe access key and an exported quantity. Values come either from the four-argument
 * constructor or from Criar, followed by chained Com calls that each change the same instance, and
 * finally Build, which copies the current values into a new instance.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public class DetalheExportacao
    {
        public virtual int NumeroDrawback { get; protected set; }

        public virtual int NumeroRegistroExportacao { get; protected set; }

        public virtual string ChaveAcessoNfeExportacao { get; protected set; }

        public virtual decimal QuantidadeExportacao { get; protected set; }

        /// <summary>
        /// Leaves every value at its default, meaning zero numbers and quantity and a null key;
        /// outside code reaches it only through Criar.
        /// </summary>
        private DetalheExportacao() { }

        public DetalheExportacao(int numeroDrawback, int numeroRegistroExportacao, string chaveAcessoNfeExportacao, decimal quantidadeExportacao)
        {
            NumeroDrawback = numeroDrawback;
            NumeroRegistroExportacao = numeroRegistroExportacao;
            ChaveAcessoNfeExportacao = chaveAcessoNfeExportacao;
            QuantidadeExportacao = quantidadeExportacao;
        }

        public static DetalheExportacao Criar()
        {
            return new DetalheExportacao();
        }

        /// <summary>
        /// Sets the value on this instance and returns it so calls can chain; no value is checked.
        /// </summary>
        public virtual DetalheExportacao ComNumeroDrawback(int numeroDrawback)
        {
            NumeroDrawback = numeroDrawback;
            return this;
        }

        public virtual DetalheExportacao ComNumeroRegistroExportacao(int numeroRegistroExportacao)
        {
            NumeroRegistroExportacao = numeroRegistroExportacao;
            return this;
        }

        public virtual DetalheExportacao ComChaveAcessoNfeExportacao(string chaveAcessoNfeExportacao)
        {
            ChaveAcessoNfeExportacao = chaveAcessoNfeExportacao;
            return this;
        }

        public virtual DetalheExportacao ComQuantidadeExportacao(decimal quantidadeExportacao)
        {
            QuantidadeExportacao = quantidadeExportacao;
            return this;
        }

        /// <summary>
        /// The result is a separate object, so later Com calls on the builder do not change it.
        /// </summary>
        public virtual DetalheExportacao Build()
        {
            return new DetalheExportacao
            (
                NumeroDrawback,
                NumeroRegistroExportacao,
                ChaveAcessoNfeExportacao,
                QuantidadeExportacao
            );
        }
    }
}
