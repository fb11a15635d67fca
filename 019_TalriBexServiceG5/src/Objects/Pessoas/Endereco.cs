/*
 * Address record owned by the row that PessoaId points to, with string street fields and a
 * Municipio and a Pais, each kept both as an object and as an id. After construction both objects
 * are non-null, so code can read through them without a null check.
 */
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Paises;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Endereco
    {
        public Endereco()
        {
            // These fresh objects carry default ids, and MunicipioId and PaisId are not set from
            // them.
            this.Municipio = new Municipio();
            this.Pais = new Pais();
        }

        public int Id { get; set; }

        public string Cep { get; set; }

        public string Logradouro { get; set; }

        public string Complemento { get; set; }

        public string Numero { get; set; }

        public string Bairro { get; set; }

        public TalriBex.ServiceG5.Types.Endereco Tipo { get; set; }

        public Municipio Municipio { get; set; }

        public int MunicipioId { get; set; }

        public Pais Pais { get; set; }

        public int PaisId { get; set; }

        public int PessoaId { get; set; }
    }
}
