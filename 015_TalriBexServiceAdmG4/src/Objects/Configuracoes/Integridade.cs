/*
 * Carries configuration values: five strings prefixed Adi, a flag selecting simple interest for
 * finance, and the decimal Financeiro_JurosRec.
 */
namespace TalriBex.ServiceAdmG4.Objects.Configuracoes
{
    public class Integridade
    {
        public string AdiCliente { get; set; }

        public string AdiFornecedor { get; set; }

        public string AdiTransporte { get; set; }

        public string AdiEstoque { get; set; }

        public string AdiObjeto { get; set; }

        public bool Financeiro_Juros_Simples { get; set; }

        public decimal Financeiro_JurosRec { get; set; }
    }
}
