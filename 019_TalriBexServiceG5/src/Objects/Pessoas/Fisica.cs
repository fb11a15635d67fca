/*
 * Data record of personal details: the parents' and spouse's names, a nickname, Sexo, an optional
 * birth date, a profession link by ProfissaoId, and a Municipio object that has no matching id
 * field.
 */
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Fisica
    {
        public int Id { get; set; }

        public string NomePai { get; set; }

        public string NomeMae { get; set; }

        public Sexo Sexo { get; set; }

        public DateTime? DataNascimento { get; set; }

        public string Apelido { get; set; }

        public string Conjuge { get; set; }

        public int ProfissaoId { get; set; }

        public Municipio Municipio { get; set; }
    }
}
