namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    /// <summary>
    /// Links a stock identifier to a kit with the quantity it contributes; the kit appears both as
    /// Id_Kit and Id_EstKit.
    /// </summary>
    public class Tb_Est_Kit_Item
    {

        /// <summary>
        /// ID Identificador 
        /// </summary>
        public int Id_Identificador { get; set; }
        /// <summary>
        /// Identificador
        /// </summary>
        public Tb_Est_Identificador Identificador { get; set; }
        /// <summary>
        /// Kit ID 
        /// </summary>
        public int Id_Kit { get; set; }
        /// <summary>
        /// Quantidade do Item do Kit 
        /// </summary>
        public double Qtd_Item { get; set; }
        /// <summary>
        /// Campo de status 
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// identificador do Kit 
        /// </summary>
        public int Id_EstKit { get; set; }

    }
}
