/*
 * Holds a fiscal rule group's PIS and COFINS settings and sets them fluently. Criar gives an empty
 * instance. Each Com method writes one value onto its receiver, then returns a new copy of all six
 * values, so Criar().ComCstEntrada("a").ComPercentualPis(1.65m) ends with a copy holding both.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal {
    public class GrupoRegraFiscalPisCofins {
        public virtual string CstEntrada { get; protected set; }
        public virtual string CstSaida { get; protected set; }
        public virtual decimal PercentualPis { get; protected set; }
        public virtual decimal PercentualCofins { get; protected set; }
        public virtual string Nri { get; protected set; }
        public virtual string AmparoLegal { get; protected set; }

        /// <summary>
        /// Private, so outside code starts from Criar, with strings null and percentages zero until
        /// they are set.
        /// </summary>
        private GrupoRegraFiscalPisCofins() { }

        private GrupoRegraFiscalPisCofins(string cstEntrada, string cstSaida,
            decimal percentualPis, decimal percentualCofins, string nri, string amparoLegal) {
            CstEntrada = cstEntrada;
            CstSaida = cstSaida;
            PercentualPis = percentualPis;
            PercentualCofins = percentualCofins;
            Nri = nri;
            AmparoLegal = amparoLegal;
        }

        /// <summary>
        /// Runs after each setter, so the fresh copy includes the value just written.
        /// </summary>
        protected virtual GrupoRegraFiscalPisCofins Build() {
            return new GrupoRegraFiscalPisCofins(CstEntrada, CstSaida, PercentualPis, PercentualCofins, Nri, AmparoLegal);
        }

        public static GrupoRegraFiscalPisCofins Criar() {
            return new GrupoRegraFiscalPisCofins();
        }

        /// <summary>
        /// The receiver changes too, so right after the call it and the returned copy match. Later
        /// calls on one leave the other alone.
        /// </summary>
        public virtual GrupoRegraFiscalPisCofins ComCstEntrada(string cstEntrada) {
            CstEntrada = cstEntrada;
            return Build();
        }

        public virtual GrupoRegraFiscalPisCofins ComCstSaida(string cstSaida) {
            CstSaida = cstSaida;
            return Build();
        }

        /// <summary>
        /// No range check is made: any decimal, negative ones included, is stored as given.
        /// </summary>
        public virtual GrupoRegraFiscalPisCofins ComPercentualPis(decimal percentualPis) {
            PercentualPis = percentualPis;
            return Build();
        }

        public virtual GrupoRegraFiscalPisCofins ComPercentualCofins(decimal percentualCofins) {
            PercentualCofins = percentualCofins;
            return Build();
        }

        public virtual GrupoRegraFiscalPisCofins ComNri(string nri) {
            Nri = nri;
            return Build();
        }

        public virtual GrupoRegraFiscalPisCofins ComAmparoLegal(string amparoLegal) {
            AmparoLegal = amparoLegal;
            return Build();
        }
    }
}
