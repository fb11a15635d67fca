/*
 * Holds a string Informacao for a CampoPersonalizado, given by id and by object, plus an IdPai
 * integer.
 */
namespace TalriBex.ServiceG5.Objects.CamposPersonalizados
{
    public class InformacaoCampoPersonalizado
    {
        public int Id { get; set; }
        public string Informacao { get; set; }
        public int IdPai { get; set; }
        public int CampoPersonalizadoId { get; set; }
        public CampoPersonalizado CampoPersonalizado { get; set; }
    }
}
