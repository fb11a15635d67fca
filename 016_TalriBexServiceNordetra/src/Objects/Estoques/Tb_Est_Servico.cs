namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    /// <summary>
    /// Service data for a stock identifier, with its service type code, ISS rate and NBS code.
    /// </summary>
    public class Tb_Est_Servico
    {


        public int Id_Identificador { get; set; }
        /// <summary>
        /// Código do Tipo de Serviço 
        /// </summary>
        public string Cod_Lst { get; set; }
        /// <summary>
        /// Percentual de ISS 
        /// </summary>
        public double Iss_Aliq { get; set; }
        /// <summary>
        /// Codigo nbs
        /// </summary>
        public string Cod_Nbs { get; set; }
    }
}
