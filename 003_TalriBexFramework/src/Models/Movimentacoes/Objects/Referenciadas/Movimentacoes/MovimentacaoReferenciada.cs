using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Referenciadas.Movimentacoes
{
    /// <summary>
    /// An already converted movement that a fiscal document refers to. The type comes as the name
    /// of the target movement's type, as the saved movements keep it.
    /// </summary>
    public class MovimentacaoReferenciada
    {
        public MovimentacaoReferenciada(long numero, string tipoMovimentacao, DateTime dataHoraEmissao, string nomePessoa,
            int numeroSequencialEcf, string movimentacaoReferencia)
        {
            Numero = numero;
            TipoMovimentacao = tipoMovimentacao.StringToEnum<MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao>();
            DataHoraEmissao = dataHoraEmissao;
            NomePessoa = nomePessoa;
            NumeroSequencialEcf = numeroSequencialEcf;
            MovimentacaoReferencia = movimentacaoReferencia;
        }

        public long Numero { get; }
        public MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao TipoMovimentacao { get; }
        public DateTime DataHoraEmissao { get; }
        public string NomePessoa { get; }
        public int NumeroSequencialEcf { get; }
        public string MovimentacaoReferencia { get; }
    }
}
