namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    /// <summary>
    /// Unit of measure as stored in the older system, with its id, short unit and description.
    /// </summary>
    public class Tb_Uni_Medida
    {
        /// <summary>
        /// ID da Unidade de Medida 
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Unidade de Medida  
        /// </summary>
        public string Unidade { get; set; }
        /// <summary>
        /// Descrição da Taxa 
        /// </summary>
        public string Descricao { get; set; }
    }
}
