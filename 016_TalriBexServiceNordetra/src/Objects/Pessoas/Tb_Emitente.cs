/*
 * Holds the Simples value as text.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Emitente
    {
        public string Simples { get; set; }
    }
}
