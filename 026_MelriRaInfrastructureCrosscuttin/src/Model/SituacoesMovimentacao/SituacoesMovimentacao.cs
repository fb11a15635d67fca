using System.Collections.Generic;
using System.Linq;
using Situacoes = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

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
            new Situacoes.Aguardando(), new Situacoes.Concluido(), new Situacoes.Atrasado(), new Situacoes.Cancelado(), new Situacoes.Entregue(),
            new Situacoes.Rejeitado(), new Situacoes.Denegado(), new Situacoes.Aprovado(), new Situacoes.Recebido(), new Situacoes.Transmitido(),
            new Situacoes.Inutilizado(), new Situacoes.Autorizado(), new Situacoes.Contingencia(), new Situacoes.EmitidoCupomFiscal(),
            new Situacoes.ImportadoDocumentoFiscal(), new Situacoes.Encerrado(), new Situacoes.Pronto(), new Situacoes.Devolvido(),
            new Situacoes.Expirado(), new Situacoes.Iniciado(), new Situacoes.Desmontado(), new Situacoes.TransformadoEmDavDavOs()
        };

        /// <summary>
        /// A new instance of the situation with the code (99 is the Todos filter); null when no
        /// situation has it.
        /// </summary>
        public static SituacaoMovimentacao ObterPorCodigo(this int codigo) =>
            codigo == 99 ? new Situacoes.Todos() : Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The situations the documents' services set and search by name.
        /// </summary>
        public static SituacaoMovimentacao Aguardando => new Situacoes.Aguardando();

        public static SituacaoMovimentacao Concluido => new Situacoes.Concluido();

        public static SituacaoMovimentacao Cancelado => new Situacoes.Cancelado();

        public static SituacaoMovimentacao Rejeitado => new Situacoes.Rejeitado();

        public static SituacaoMovimentacao Denegado => new Situacoes.Denegado();

        public static SituacaoMovimentacao Inutilizado => new Situacoes.Inutilizado();

        public static SituacaoMovimentacao Autorizado => new Situacoes.Autorizado();

        public static SituacaoMovimentacao Contingencia => new Situacoes.Contingencia();
    }
}
