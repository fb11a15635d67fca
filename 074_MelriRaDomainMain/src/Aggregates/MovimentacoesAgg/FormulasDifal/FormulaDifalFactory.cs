/*
 * Maps a DIFAL formula code to a new formula instance: DifalPorDentro (1) for its code,
 * DifalPorFora for any other code.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal
{
    public class FormulaDifalFactory
    {

        public virtual FormulaDifal Criar(int codigo)
        {
            switch (codigo)
            {
                case (FormulasDifal.DifalPorDentro):
                    return new DifalPorDentro();
                default:  
                    return new DifalPorFora();
            }
        }
    }
}
