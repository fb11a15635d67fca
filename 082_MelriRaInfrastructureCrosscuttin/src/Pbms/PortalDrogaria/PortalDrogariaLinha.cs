/*
 * Parses one "key = value" message line into its field identifier, sequence and value, and can
 * rebuild the text from those parts. The split happens in the private Linha setter, which the
 * constructor calls once.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class PortalDrogariaLinha
    {
        private string _linha;

        public string Chave
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_linha))
                {
                    // The appended space lets a line that ends in " =" with no value still match
                    // the separator.
                    var contra = (_linha + " ").IndexOf(" = ", StringComparison.Ordinal);
                    return _linha.Substring(0, contra);
                }
                if (Identificacao == 0)
                {
                    return string.Empty;
                }
                return PortalDrogariaUtil.NomeCampo(Identificacao, Sequencia);
            }
        }

        public int Identificacao { get; private set; }

        public PortalDrogariaInformacao Informacao { get; }

        public string Linha
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_linha))
                {
                    return _linha;
                }
                if (Identificacao == 0)
                {
                    return string.Empty;
                }
                return PortalDrogariaUtil.NomeCampo(Identificacao, Sequencia) + " = " + Informacao.AsString;
            }
            private set
            {
                // Since _linha starts null, a null line returns here and leaves everything at its
                // defaults. This is how a failed lookup in PortalDrogariaArquivo.Linha ends with
                // Identificacao 0.
                if (_linha == value)
                {
                    return;
                }

                _linha = value;
                var posicao = (_linha + " ").IndexOf(" = ", StringComparison.Ordinal);
                // A line that begins with the separator has no key, so it is treated as empty.
                if (posicao == 0)
                {
                    Informacao.AsString = string.Empty;
                    Identificacao = 0;
                    Sequencia = 0;
                    return;
                }
                var chave = _linha.Substring(0, posicao);
                var informacao = _linha.Substring(posicao + 3, _linha.Length - (posicao + 3));
                // Take a key such as "011-000". The dash is at index 3 and Math.Max raises it to
                // 4. The identifier is then read from characters 0–2 ("011") and the sequence from
                // the three characters at index 4 ("000"), both through HelperString.ToInt.
                posicao = Math.Max(chave.IndexOf("-", StringComparison.Ordinal), 4);
                Informacao.AsString = informacao;
                Identificacao = HelperString.ToInt(chave.Substring(0, posicao - 1));
                Sequencia = HelperString.ToInt(chave.Substring(posicao, 3));
            }
        }

        public int Sequencia { get; private set; }

        public PortalDrogariaLinha(string linha)
        {
            Informacao = new PortalDrogariaInformacao();
            Linha = linha;
        }
    }
}
