using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// One "NNN-SSS = value" line of a manager file: field number, sequence and value. A null or
    /// keyless line has field 0 and an empty value.
    /// </summary>
    public class TefLinha
    {
        private const string Separador = " = ";

        public TefLinha(string linha)
        {
            Linha = linha ?? string.Empty;
            Informacao = new TefInformacao();

            var posicao = (Linha + " ").IndexOf(Separador, StringComparison.Ordinal);
            if (posicao <= 0)
                return;

            var chave = Linha.Substring(0, posicao);
            Informacao.AsString = posicao + Separador.Length <= Linha.Length ? Linha.Substring(posicao + Separador.Length) : string.Empty;

            var traco = chave.IndexOf('-');
            Identificacao = HelperString.ToInt(traco < 0 ? chave : chave.Substring(0, traco));
            Sequencia = traco < 0 ? 0 : HelperString.ToInt(chave.Substring(traco + 1));
        }

        public string Linha { get; }

        public int Identificacao { get; }

        public int Sequencia { get; }

        public TefInformacao Informacao { get; }
    }
}
