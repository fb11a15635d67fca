/*
 * Holds one bank account record as plain settable properties, with no logic of its own. Everything
 * is text except Limite, a double, and Tipo_Distribuicao, an int, so codes and check digits can
 * keep leading zeros, and nothing is validated here.
 */
namespace TalriBex.ServiceAdmG4.Objects.Agencia
{
    public class Agencias
    {
        public string Conta { get; set; }
        public string DigCta { get; set; }
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string DigAge { get; set; }
        public string Nome_Banco { get; set; }
        public string Carteira { get; set; }
        public string Codigo_Cedente { get; set; }
        public string DigCed { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public double Limite { get; set; }
        public string NossoNumero { get; set; }
        public string Convenio { get; set; }
        public string Variacao_Carteira { get; set; }
        public int Tipo_Distribuicao { get; set; }
    }
}
