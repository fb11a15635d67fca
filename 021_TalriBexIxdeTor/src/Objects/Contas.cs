/*
 * Plain account record: the constructor copies its seven arguments unchanged into settable
 * properties, with no checks.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Contas
    {
        public string Conta { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Day, month and year are kept as three separate doubles rather than one date value.
        /// </summary>
        public double Dia { get; set; }
        public double Mes { get; set; }
        public double Ano { get; set; }
        public double Saldo { get; set; }
        public string Registro { get; set; }

        public Contas(string conta, string nome, double dia, double mes, double ano, double saldo, string registro)
        {
            Conta = conta;
            Nome = nome;
            Dia = dia;
            Mes = mes;
            Ano = ano;
            Saldo = saldo;
            Registro = registro;
        }
    }
}
