/*
 * Turns an integer into a new trip reason object: 1 to 8 each pick the subclass whose Codigo
 * equals it, and anything else yields LazerFerias.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class MotivoFactory
    {
        public virtual MotivoViagem Criar(int raca) => raca switch
        {
            1 => new LazerFerias(),
            2 => new Compras(),
            3 => new CongressoFeira(),
            4 => new EstudosCursos(),
            5 => new Negocio(),
            6 => new ParentesAmigos(),
            7 => new Religiao(),
            8 => new Saude(),
            _ => new LazerFerias()
        };
    }
}
