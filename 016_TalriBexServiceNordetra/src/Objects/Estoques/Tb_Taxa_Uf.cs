namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    /// <summary>
    /// One per-state ICMS rate row keyed by Id_Cti; products whose Id_Cti matches are grouped under
    /// it. Each Uf_ field holds that state's rate, and a zero rate still yields a rule for the tax
    /// codes listed in PodeGerarPercentual.
    /// </summary>
    public class Tb_Taxa_Uf
    {
        /// <summary>
        /// Id referente a CTi do Produto
        /// </summary>
        public string Id_Cti { get; set; }
        /// <summary>
        /// Descrição da Taxa de UF
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Base de Calculo do ICMS
        /// </summary>
        public double Base_Icms { get; set; }
        /// <summary>
        /// Base de Cálculo do ICMS ST 
        /// </summary>
        public double Base_Icms_St { get; set; }
        /// <summary>
        /// Base Icms AM 
        /// </summary>
        public double Uf_Am { get; set; }
        /// <summary>
        /// Base de Calcuo do Icms AC 
        /// </summary>
        public double Uf_Ac { get; set; }
        /// <summary>
        /// Base de Calculo do Icms AL 
        /// </summary>
        public double Uf_Al { get; set; }
        /// <summary>
        /// Base de Calculo do Icms AP
        /// </summary>
        public double Uf_Ap { get; set; }
        /// <summary>
        /// Base de Calculo do Icms BA 
        /// </summary>
        public double Uf_Ba { get; set; }
        /// <summary>
        /// Base de Calculo do Icms CE 
        /// </summary>
        public double Uf_Ce { get; set; }
        /// <summary>
        /// Base de Calculo do Icms DF 
        /// </summary>
        public double Uf_Df { get; set; }
        /// <summary>
        /// Base de Calculo do Icms ES 
        /// </summary>
        public double Uf_Es { get; set; }
        /// <summary>
        /// Base de Calculo do Icms GO
        /// </summary>
        public double Uf_Go { get; set; }
        /// <summary>
        /// Base de Calculo do Icms MA
        /// </summary>
        public double Uf_Ma { get; set; }
        /// <summary>
        /// Base de Calculo do Icms MG
        /// </summary>
        public double Uf_Mg { get; set; }
        /// <summary>
        /// Base de Calculo do Icms MT
        /// </summary>
        public double Uf_Mt { get; set; }
        /// <summary>
        /// Base de Calculo do Icms MS
        /// </summary>
        public double Uf_Ms { get; set; }
        /// <summary>
        /// Base de Calculo do Icms PA
        /// </summary>
        public double Uf_Pa { get; set; }
        /// <summary>
        /// Base de Calculo do Icms PB
        /// </summary>
        public double Uf_Pb { get; set; }
        /// <summary>
        /// Base de Calculo do Icms PE 
        /// </summary>
        public double Uf_Pe { get; set; }
        /// <summary>
        /// Base de Calculo do Icms PI 
        /// </summary>
        public double Uf_Pi { get; set; }
        /// <summary>
        /// Base de Calculo do Icms PR
        /// </summary>
        public double Uf_Pr { get; set; }
        /// <summary>
        /// Base de Calculo do Icms RJ
        /// </summary>
        public double Uf_Rj { get; set; }
        /// <summary>
        /// Base de Calculo do Icms RN
        /// </summary>
        public double Uf_Rn { get; set; }
        /// <summary>
        /// Base de Calculo do Icms Ro
        /// </summary>
        public double Uf_Ro { get; set; }
        /// <summary>
        /// Base de Calculo do Icms RR
        /// </summary>
        public double Uf_Rr { get; set; }
        /// <summary>
        /// Base de Calculo do Icms RS
        /// </summary>
        public double Uf_Rs { get; set; }
        /// <summary>
        /// Base de Calculo do Icms SC 
        /// </summary>
        public double Uf_Sc { get; set; }
        /// <summary>
        /// Base de Calculo do Icms SE 
        /// </summary>
        public double Uf_Se { get; set; }
        /// <summary>
        /// Base de Calculo do Icms SP
        /// </summary>
        public double Uf_Sp { get; set; }
        /// <summary>
        /// Base de Calculo do Icms TO
        /// </summary>
        public double Uf_To { get; set; }
        /// <summary>
        /// Base de Calculo do ISS 
        /// </summary>
        public double Base_Iss { get; set; }
        /// <summary>
        /// Validor do ISS 
        /// </summary>
        public double Iss { get; set; }
        /// <summary>
        /// Valor de Dif. 
        /// </summary>
        public double Por_Dif { get; set; }
    }
}
