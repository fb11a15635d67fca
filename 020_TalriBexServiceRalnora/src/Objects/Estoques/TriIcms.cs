/*
 * Holds one ICMS record as a plain mutable set of values: text identifiers (code, CFOP,
 * description, Elo), two general amounts, and two sets of per-state doubles. Nothing is validated
 * or computed here; callers set and read the properties directly, and any double left unset reads
 * as 0.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TriIcms
    {
        public string Codigo { get; set; }
        public string Cfop { get; set; }
        public string Descricao { get; set; }
        public string Elo { get; set; }
        public double Base { get; set; }
        public double Substituicao { get; set; }
        /// <summary>
        /// One double per Brazilian federative unit, named by its two-letter abbreviation: 27
        /// properties from Am through To, in the same order as the I-suffixed set below.
        /// </summary>
        public double Am { get; set; }
        public double Ac { get; set; }
        public double Al { get; set; }
        public double Ap { get; set; }
        public double Ba { get; set; }
        public double Ce { get; set; }
        public double Df { get; set; }
        public double Es { get; set; }
        public double Go { get; set; }
        public double Ma { get; set; }
        public double Mg { get; set; }
        public double Mt { get; set; }
        public double Ms { get; set; }
        public double Pa { get; set; }
        public double Pb { get; set; }
        public double Pe { get; set; }
        public double Pi { get; set; }
        public double Pr { get; set; }
        public double Rj { get; set; }
        public double Rn { get; set; }
        public double Ro { get; set; }
        public double Rr { get; set; }
        public double Rs { get; set; }
        public double Sc { get; set; }
        public double Se { get; set; }
        public double Sp { get; set; }
        public double To { get; set; }
        public double AmI { get; set; }
        public double AcI { get; set; }
        public double AlI { get; set; }
        public double ApI { get; set; }
        public double BaI { get; set; }
        public double CeI { get; set; }
        public double DfI { get; set; }
        public double EsI { get; set; }
        public double GoI { get; set; }
        public double MaI { get; set; }
        public double MgI { get; set; }
        public double MtI { get; set; }
        public double MsI { get; set; }
        public double PaI { get; set; }
        public double PbI { get; set; }
        public double PeI { get; set; }
        public double PiI { get; set; }
        public double PrI { get; set; }
        public double RjI { get; set; }
        public double RnI { get; set; }
        public double RoI { get; set; }
        public double RrI { get; set; }
        public double RsI { get; set; }
        public double ScI { get; set; }
        public double SeI { get; set; }
        public double SpI { get; set; }
        public double ToI { get; set; }
    }
}
