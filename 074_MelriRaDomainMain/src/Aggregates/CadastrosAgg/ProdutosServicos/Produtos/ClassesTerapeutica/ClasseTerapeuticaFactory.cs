/*
 * Turns an integer code into a therapeutic class object, with a not-informed value as the
 * fallback.
 */
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica
{
    public class ClasseTerapeuticaFactory
    {
        public virtual ClasseTerapeutica Criar(int codigo)
        {
            switch (codigo)
            {
                case 1: return new Antimicrobiano();
                case 2: return new SujeitoAControleEspecial();
                // Any code other than 1 or 2, including zero or negative codes, gives NaoInformado
                // rather than null.
                default: return new NaoInformado();
            }
        }
    }
}
