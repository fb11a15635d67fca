/*
 * Unit of measure with settable Id, Sigla and Descricao; Ativo always returns true.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class UnidadeDeMedida
    {
        public int Id { get; set; }

        public bool Ativo => true;

        public string Sigla { get; set; }

        public string Descricao { get; set; }
    }
}
