/*
 * Formats a contract history entry recording that an invoice was generated, with the entry's date
 * and user name.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class HistoricoGerouFaturaFiscal : HistoricoContrato
    {
        #region Construtores

        public HistoricoGerouFaturaFiscal(string nomeUsuario) : base(nomeUsuario)
        {
        }

        public HistoricoGerouFaturaFiscal()
        {
        }

        #endregion

        #region Métodos

        public override string ObterHistorico()
        {
            // Data.Date drops the time of day, and each '/' in the pattern becomes the current
            // culture's date separator.
            return string.Format("Gerou fatura - {0:dd/MM/yyyy} - Usuário: {1}.", this.Data.Date, this.NomeUsuario);
        }

        #endregion
    }
}
