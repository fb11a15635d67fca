/*
 * One type covers three ICMS codes that carry no tax amounts; its CST is set by ComCST instead of
 * by a constructor.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.TiposICMS
{
    public class ICMS45 : ICMSBasico
    {
        public static ICMS45 Criar()
        {
            return new ICMS45();
        }

        public ICMS45 ComCST(string cst)
        {
            CST = cst.LimparEspacos();

            return this;
        }

        [XmlIgnore]
        public override string DescricaoCSTDacte
        {
            // Only "40" and "41" are matched; any other string, not just "51", gets the "51" text.
            // CST must be set first, because Equals is called on it.
            get { return CST.Equals("40") ? "40 - ICMS isenção" : CST.Equals("41") ? "41 - ICMS não tributada" : "51 - ICMS diferido"; }
        }

        /// <summary>
        /// No base, rate, tax or reduction applies, so all four numeric getters return zero.
        /// </summary>
        [XmlIgnore]
        public override decimal ValorBaseCalculoDacte { get { return decimal.Zero; } }
        [XmlIgnore]
        public override decimal AliquotaIcmsDacte { get { return decimal.Zero; } }
        [XmlIgnore]
        public override decimal ValorIcmsDacte { get { return decimal.Zero; } }
        [XmlIgnore]
        public override decimal PercentualReducaoBaseCalculoDacte { get { return decimal.Zero; } }
    }
}
