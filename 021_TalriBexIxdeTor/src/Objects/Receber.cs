/*
 * Holds one receivable entry as a set of public, settable fields, all filled positionally by a
 * single constructor.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.IxdeTor.Objects
{
    public class Receber
    {
        public string Historico { get; set; }
        public string Portador { get; set; }
        public string Documento { get; set; }
        public string Nome { get; set; }
        public DateTime Emissao { get; set; }
        public DateTime Vencimento { get; set; }
        public double Valor_Dupl { get; set; }
        /// <summary>
        /// Venciment is a separate date from Vencimento and is stored independently of it.
        /// </summary>
        public DateTime Venciment { get; set; }
        public double Valor_Rece { get; set; }
        public double Valor_juro { get; set; }
        /// <summary>
        /// Ativo is an int here, not a bool as in ProdutoServico.
        /// </summary>
        public int Ativo { get; set; }
        public string Conta { get; set; }
        public string NossoNum { get; set; }
        public string Codebar { get; set; }
        public string NumeroNF { get; set; }
        public string Registro { get; set; }
        public string NN { get; set; }

        /// <summary>
        /// All seventeen values are positional; Emissao, Vencimento and Venciment share the
        /// DateTime type and the three amounts share double, so swapped arguments still compile and
        /// land in the wrong field.
        /// </summary>
        public Receber(string historico, string portador, string documento, string nome, DateTime emissao, DateTime vencimento, double valor_Dupl, DateTime venciment, double valor_Rece, double valor_juro, int ativo, string conta, string nossoNum, string codebar, string numeroNF, string registro, string nN)
        {
            Historico = historico;
            Portador = portador;
            Documento = documento;
            Nome = nome;
            Emissao = emissao;
            Vencimento = vencimento;
            Valor_Dupl = valor_Dupl;
            Venciment = venciment;
            Valor_Rece = valor_Rece;
            Valor_juro = valor_juro;
            Ativo = ativo;
            Conta = conta;
            NossoNum = nossoNum;
            Codebar = codebar;
            NumeroNF = numeroNF;
            Registro = registro;
            NN = nN;
        }

        public void SetarRecebimento(Receber receber, ILookup<int, Pessoa> pessoas, ILookup<string, Contas> planosContas)
        {

        }
    }
}
