/*
 * Holds a Nome, a Documento and an IsEstrangeiro flag. Criar returns an empty instance, with
 * IsEstrangeiro false by default. Each Com method sets one value on the receiver and then returns
 * a new copy from Build, so each step of a chain yields a different object.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Contratante
    {
        public virtual string Nome { get; protected set; }
        public virtual string Documento { get; protected set; }
        public virtual bool IsEstrangeiro { get; protected set; }

        private Contratante() { }
        private Contratante(string nome, string documento, bool isestrangeiro)
        {
            Nome = nome;
            Documento = documento;
            IsEstrangeiro = isestrangeiro;
        }

        /// <summary>
        /// Protected, so callers get copies only through the Com methods, and being virtual,
        /// subclasses can override what those methods return.
        /// </summary>
        protected virtual Contratante Build()
        {
            return new Contratante(Nome, Documento, IsEstrangeiro);
        }

        public static Contratante Criar()
        {
            return new Contratante();
        }

        public virtual Contratante ComNome(string nome)
        {
            this.Nome = nome;
            return Build();
        }

        public virtual Contratante ComDocumento(string documento)
        {
            this.Documento = documento;
            return Build();
        }

        public virtual Contratante ComIsEstrangeiro(bool isestrangeiro)
        {
            this.IsEstrangeiro = isestrangeiro;
            return Build();
        }
    }
}
