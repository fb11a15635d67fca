/*
 * Plain data holder for a serial number tied to an item identifier.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Serial
    {
        public int Id_Serial { get; set; }

        public string Num_Serial { get; set; }

        public int Id_Identificador { get; set; }

    }
}
