namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises
{
    /// <summary>
    /// A country: its Central Bank (BACEN) code, as the documents write it, its name and its
    /// abbreviation.
    /// </summary>
    public class Pais
    {
        protected Pais()
        {
        }

        public Pais(int codigoBacen, string nome, string sigla)
        {
            CodigoBacen = codigoBacen;
            Nome = nome;
            Sigla = sigla;
        }

        public int CodigoBacen { get; protected set; }

        public string Nome { get; protected set; }

        public string Sigla { get; protected set; }
    }
}
