/*
 * Common abstract parent of the presumed-credit formula options. Each concrete option has a
 * parameterless constructor that fixes its code and description; among the options here the codes
 * run 1 to 4.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public abstract class FormulaCreditoPresumido : CodigoDescricao
    {
        public FormulaCreditoPresumido(int id, string descricao) : base(id, descricao)
        { }
    }
}
