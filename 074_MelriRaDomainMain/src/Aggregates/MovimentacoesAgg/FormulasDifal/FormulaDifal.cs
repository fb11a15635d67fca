/*
 * Abstract parent of the DIFAL formula options; each concrete option fixes its own code and
 * description and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal
{
    public abstract class FormulaDifal : CodigoDescricao
    {
        public FormulaDifal(int id, string descricao) : base(id, descricao)
        { }
    }
}
