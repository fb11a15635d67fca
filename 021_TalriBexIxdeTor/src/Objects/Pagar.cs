/*
 * Payable-entry record filled by a 13-argument constructor that copies each value unchanged into
 * its settable property.
 */
using System;

namespace TalriBex.IxdeTor.Objects
{
    public class Pagar
    {
        public string Historico { get; set; }
        public string Portador { get; set; }
        public string Documento { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Emissao, Vencimento and Pagamento are non-nullable DateTime values, so a missing date
        /// can only be carried by a value the caller chooses, such as DateTime.MinValue.
        /// </summary>
        public DateTime Emissao { get; set; }
        public DateTime Vencimento { get; set; }
        public double Valor_Dupl { get; set; }
        public DateTime Pagamento { get; set; }
        /// <summary>
        /// Valor_Pago is independent of Valor_Dupl; nothing here compares or derives them.
        /// </summary>
        public double Valor_Pago { get; set; }
        public string Conta { get; set; }
        public string NumeroNF { get; set; }
        public string Registro { get; set; }
        /// <summary>
        /// Ativo is an int, not a bool, so any integer is accepted.
        /// </summary>
        public int Ativo { get; set; }

        public Pagar
        (
            string historico, 
            string portador, 
            string documento, 
            string nome, 
            DateTime emissao, 
            DateTime vencimento, 
            double valor_Dupl, 
            DateTime pagamento, 
            double valor_Pago, 
            string conta, 
            string numeroNF, 
            string registro, 
            int ativo
        )
        {
            Historico = historico;
            Portador = portador;
            Documento = documento;
            Nome = nome;
            Emissao = emissao;
            Vencimento = vencimento;
            Valor_Dupl = valor_Dupl;
            Pagamento = pagamento;
            Valor_Pago = valor_Pago;
            Conta = conta;
            NumeroNF = numeroNF;
            Registro = registro;
            Ativo = ativo;
        }
    }
}
