/*
 * Holds an author description set fluently: Criar returns an empty instance, and ComDescricao
 * writes the description on it and returns a new copy through Build.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class Autor
    {
        private Autor() { }

        public Autor(string descricao)
        {
            this.Descricao = descricao;
        }

        public string Descricao { get; protected set; }

        public static Autor Criar()
        {
            return new Autor();
        }

        public Autor ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this.Build();
        }

        public Autor Build()
        {
            return new Autor(this.Descricao);
        }
    }
}
