using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// The situations a movement can be in, found by their code.
    /// </summary>
    public static class SituacoesMovimentacao
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<SituacaoMovimentacao> Dados => new SituacaoMovimentacao[]
        {
            new Aguardando(), new Concluido(), new Atrasado(), new Cancelado(), new Entregue(),
            new Rejeitado(), new Denegado(), new Aprovado(), new Recebido(), new Transmitido(),
            new Inutilizado(), new Autorizado(), new Contingencia(), new EmitidoCupomFiscal(),
            new ImportadoDocumentoFiscal(), new Encerrado(), new Pronto(), new Devolvido(),
            new Expirado(), new Iniciado(), new Desmontado(), new TransformadoEmDavDavOs()
        };

        /// <summary>
        /// A new instance of the situation with the code (99 is the Todos filter); null when no
        /// situation has it.
        /// </summary>
        public static SituacaoMovimentacao ObterPorCodigo(this int codigo) =>
            codigo == 99 ? new Todos() : Dados.FirstOrDefault(x => x.Codigo == codigo);
    }
}
