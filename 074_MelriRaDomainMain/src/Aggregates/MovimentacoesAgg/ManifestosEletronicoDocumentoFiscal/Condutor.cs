/*
 * Holds a Documento and Nome pair, set either through the public constructor or fluently from
 * Criar. The Com methods change the receiver in place and return it, so a chain acts on one
 * object.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Condutor
    {
        public virtual string Documento { get; protected set; }
        public virtual string Nome { get; protected set; }

        private Condutor() { }
        public Condutor(string documento, string nome)
        {
            Documento = documento;
            Nome = nome;
        }

        public static Condutor Criar()
        {
            return new Condutor();
        }

        public virtual Condutor ComDocumento(string documento)
        {
            this.Documento = documento;
            return this;
        }

        public virtual Condutor ComNome(string nome)
        {
            this.Nome = nome;
            return this;
        }

        /// <summary>
        /// Snapshots the current values into a separate instance that later Com calls on the
        /// builder do not change.
        /// </summary>
        public virtual Condutor Build()
        {
            return new Condutor(this.Documento, this.Nome);
        }
    }
}
