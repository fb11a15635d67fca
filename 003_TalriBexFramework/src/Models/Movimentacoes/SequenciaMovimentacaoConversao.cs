using System;
using TalriBex.Framework.Models.Enums.Movimentacoes;

namespace TalriBex.Framework.Models.Movimentacoes
{
    /// <summary>
    /// A numbering of the source: its counter and series. The kind comes as a
    /// TipoSequenciaMovimentacao number, which the saved numberings are looked up by; the target's
    /// kind is the member of the same name.
    /// </summary>
    public class SequenciaMovimentacaoConversao
    {
        public void SetarSequenciaMovimentacao(int id, bool ativo, long contador, string serie, int tipoSequenciaMovimentacao)
        {
            Id = id;
            Ativo = ativo;
            Contador = contador;
            Serie = serie;
            Tipo = (TipoSequenciaMovimentacao) tipoSequenciaMovimentacao;
            Enum.TryParse(Tipo.ToString().Replace("Sequencia", string.Empty), true,
                out MelriRa.Infrastructure.Crosscutting.Enum.TipoSequenciaMovimentacao tipo);
            TipoSequenciaMovimentacao = tipo;
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public long Contador { get; private set; }
        public string Serie { get; private set; }
        public TipoSequenciaMovimentacao Tipo { get; private set; }
        public MelriRa.Infrastructure.Crosscutting.Enum.TipoSequenciaMovimentacao TipoSequenciaMovimentacao { get; private set; }
    }
}
