/*
 * Links one Cpf_Cnpj value to a note identified by Nota, Modelo, Serie and SubSerie, plus an Id
 * and IdMovimentacao.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Pessoas_Autorizadas_Xml_Nfe
    {
        public int Id { get; set; }

        public string Nota { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Cpf_Cnpj { get; set; }

        public int IdMovimentacao { get; set; }
    }
}
