/*
 * Holds a company's state tax conversion entries in a list created once with the object;
 * AdicionarTributacaoEstadual appends them in call order, keeping duplicates and nulls.
 */
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais
{
    public class TributacaoEstadualEmpresaConversao
    {
        public void AdicionarTributacaoEstadual(TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            this.TributacoesEstaduais.Add(tributacaoEstadualConversao);
        }


        public IList<TributacaoEstadualConversao> TributacoesEstaduais { get; } =
            new List<TributacaoEstadualConversao>();


    }
}
