/*
 * Identifies a referenced Nfp document by state code, year-month of issue, Cnpj or Cpf, state
 * registration, model, series and number.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoNfp
    {
        public int Id { get; set; }
        public int CodigoUf { get; set; }
        public int AnoMesEmissao { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
    }
}
