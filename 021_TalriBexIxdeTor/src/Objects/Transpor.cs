/*
 * Plain mutable record for a carrier, with every field a string and a public setter, so nothing
 * checks format or presence when values are assigned.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Transpor
    {
        public string Registro { get; set; }
        public string Nome { get; set; }
        public string Placa { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string Cgc { get; set; }
        public string Ie { get; set; }
        public string Fone { get; set; }
        public string Uf { get; set; }
        public string Email { get; set; }
        public string Antt { get; set; }
    }
}
