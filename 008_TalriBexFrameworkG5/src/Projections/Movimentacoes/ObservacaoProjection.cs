/*
 * Returns the description of the first observation of the given type, or an empty string when
 * there is no such observation or its description is null.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class ObservacaoProjection
    {
        public static string ObterObservacao(this IEnumerable<MovimentacaoObservacao> observacoes, TipoObservacao tipoObservacao)
        {
            var observacao = observacoes.FirstOrDefault(o => o.Tipo == tipoObservacao);

            return observacao?.Descricao ?? string.Empty;
        }
    }
}
