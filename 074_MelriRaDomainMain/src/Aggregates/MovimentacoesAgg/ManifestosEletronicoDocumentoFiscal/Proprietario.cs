/*
 * Holds the owner data for the electronic fiscal manifest as five strings and an int type. An
 * instance comes from either the six-argument constructor or Criar followed by chained Com...
 * setters, and Build copies the gathered values into a new instance. Reboque, a VeiculoBase
 * subtype, is also declared here.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Proprietario
    {
        public virtual string Documento { get; protected set; }
        public virtual string Nome { get; protected set; }
        public virtual string Rntrc { get; protected set; }
        public virtual string Ie { get; protected set; }
        public virtual string Uf { get; protected set; }
        public virtual int Tipo { get; protected set; }
        /// <summary>
        /// Criar is the only public way to reach the private empty constructor, so the strings
        /// start null and Tipo starts at 0.
        /// </summary>
        public static Proprietario Criar()
        {
            return new Proprietario();
        }
        private Proprietario()
        {
        }
        public Proprietario(string documento, string nome, string rntrc, string ie, string uf, int tipo)
        {
            Documento = documento;
            Nome = nome;
            Rntrc = rntrc;
            Ie = ie;
            Uf = uf;
            Tipo = tipo;
        }
        /// <summary>
        /// Each Com... setter changes this instance and returns it, so Criar().ComNome(n).ComUf(u)
        /// all act on one object.
        /// </summary>
        public virtual Proprietario ComDocumento(string documento)
        {
            Documento=documento;
            return this;
        }
        public virtual Proprietario ComNome(string nome)
        {
            Nome=nome;
            return this;
        }
        public virtual Proprietario ComRntrc(string rntrc)
        {
            Rntrc=rntrc;
            return this;
        }
        public virtual Proprietario ComIe(string ie)
        {
            Ie=ie;
            return this;
        }
        public virtual Proprietario ComUf(string uf)
        {
            Uf=uf;
            return this;
        }
        public virtual Proprietario ComTipo(int tipo)
        {
            Tipo=tipo;
            return this;
        }
        /// <summary>
        /// Later Com... calls on the builder leave the returned copy unchanged.
        /// </summary>
        public virtual Proprietario Build()
        {
            return new Proprietario(this.Documento, this.Nome, this.Rntrc, this.Ie, this.Uf, this.Tipo);
        }
    }
}
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// Reboque adds only CodigoAgendamentoPorto, which only the class or its subclasses can set.
    /// </summary>
    public class Reboque: VeiculoBase
    {
        public virtual string CodigoAgendamentoPorto { get; protected set; }
        public Reboque()
            : base()
        {
        }
    }
}
