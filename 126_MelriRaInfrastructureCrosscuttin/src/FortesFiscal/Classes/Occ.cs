/*
 * Builds the OCC record line, which holds credit and debit totals for one establishment, one
 * month-year value and one administradora code. It follows the same builder scheme as the other
 * records. Criar gives an empty record, each ComXxx assigns its value and returns a copy from
 * Build, and ObterLinha writes the fields after the OCC type code.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using Interfaces;

    public class Occ : IRegistro
    {
        #region Builder

        private Occ() { }
        private Occ(
            string estabelecimento,
            string mesano,
            int administradora,
            decimal totalcredito,
            decimal totaldebito)
        {
            Estabelecimento = estabelecimento;
            MesAno = mesano;
            Administradora = administradora;
            TotalCredito = totalcredito;
            TotalDebito = totaldebito;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "OCC"; } }
        public string Estabelecimento { get; protected set; }
        /// <summary>
        /// Kept as the string the caller gives, with no date check or conversion; it is passed to
        /// FormatarAlfanumerico with size 6.
        /// </summary>
        public string MesAno { get; protected set; }
        public int Administradora { get; protected set; }
        public decimal TotalCredito { get; protected set; }
        public decimal TotalDebito { get; protected set; }

        #endregion

        public string ObterLinha()
        {
            // The administradora code is the only field formatted through Dominio.Formatos, a
            // different helper class from the one used for the other fields, with 0 as its second
            // argument.
            return (Tipo +
                   Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                   Formatos.FormatarAlfanumerico(MesAno, 6) +
                   Dominio.Formatos.FormatarNumerico(Administradora, 0) +
                   Formatos.FormatarNumerico(TotalCredito, 2) +
                   Formatos.FormatarNumerico(TotalDebito, 2));
        }

        public static Occ Criar()
        {
            return new Occ();
        }

        protected Occ Build()
        {
            return new Occ(Estabelecimento, MesAno, Administradora, TotalCredito, TotalDebito);
        }

        public Occ ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Occ ComMesAno(string mesano)
        {
            MesAno = mesano;
            return Build();
        }

        public Occ ComAdministradora(int administradora)
        {
            Administradora = administradora;
            return Build();
        }

        public Occ ComTotalCredito(decimal totalcredito)
        {
            TotalCredito = totalcredito;
            return Build();
        }

        public Occ ComTotalDebito(decimal totaldebito)
        {
            TotalDebito = totaldebito;
            return Build();
        }
    }
}
