/*
 * Holds a fiscal-rule group with Ncm, Cest, CodigoAnp and the PIS/COFINS and IPI sub-groups, and
 * is filled fluently. Criar returns an empty object. Each Com method writes its field on the
 * object it is called on, then returns a fresh copy through Build. In a chain, each step changes
 * its receiver and hands the next step a new instance holding all values set so far.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    public class GrupoRegraFiscal
    {
        private GrupoRegraFiscal()
        {
        }

        private GrupoRegraFiscal(string ncm, string cest, string codigoAnp, GrupoRegraFiscalPisCofins pisCofins,
            GrupoRegraFiscalIpi ipi)
        {
            Ncm = ncm;
            Cest = cest;
            CodigoAnp = codigoAnp;
            PisCofins = pisCofins;
            Ipi = ipi;
        }

        #region [[Propriedades  ]]
        public virtual string Ncm { get; protected set; }

        public virtual string Cest { get; protected set; }

        public virtual string CodigoAnp { get; protected set; }

        public virtual GrupoRegraFiscalPisCofins PisCofins { get; protected set; }

        public virtual GrupoRegraFiscalIpi Ipi { get; protected set; }

        #endregion

        #region [[ Construtores ]]

        /// <summary>
        /// Copies all five properties into a new instance. Ipi is a class, so the copy and the
        /// source share the same Ipi object. Because it is virtual, a derived class can return its
        /// own type.
        /// </summary>
        protected virtual GrupoRegraFiscal Build()
        {
            return new GrupoRegraFiscal(Ncm, Cest, CodigoAnp, PisCofins, Ipi);
        }

        /// <summary>
        /// Every property starts null until its Com method runs.
        /// </summary>
        public static GrupoRegraFiscal Criar()
        {
            return new GrupoRegraFiscal();
        }
        #endregion

        #region [[ With ]]

        public virtual GrupoRegraFiscal ComNcm(string ncm)
        {
            Ncm = ncm;
            return this.Build();
        }

        public virtual GrupoRegraFiscal ComCest(string cest)
        {
            Cest = cest;
            return this.Build();
        }

        public virtual GrupoRegraFiscal ComCodigoAnp(string codigoAnp)
        {
            CodigoAnp = codigoAnp;
            return this.Build();
        }

        public virtual GrupoRegraFiscal ComPisCofins(GrupoRegraFiscalPisCofins pisCofins)
        {
            PisCofins = pisCofins;
            return this.Build();
        }

        public virtual GrupoRegraFiscal ComIpi(GrupoRegraFiscalIpi ipi)
        {
            Ipi = ipi;
            return this.Build();
        }

        #endregion

    }
}
