using System;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Classe responsavel por ser a base das mensagens promocionais que serão exibidas no cupom fiscal.
    /// </summary>
    public abstract class MensagemPromocional
    {
        /// <summary>
        /// Texto que será impresso no cupom fiscal.
        /// </summary>
        public IEnumerable<string> Linhas => _linhas;

        /// <summary>
        /// String formatada composta pelo conteudo das linhas separadas por uma quebra de linha.
        /// </summary>
        public string TextoFormatado => string.Join(Environment.NewLine, _linhas);

        /// <summary>
        /// Metodo que adiciona uma texto em uma nova linha da mensagem promocional.
        /// </summary>
        /// <param name="texto">Texto que será adicionado.</param>
        protected void AdicionarLinha(string texto)
        {
            // Blank or null text is dropped. A message whose inputs are all blank therefore ends
            // up with no lines and an empty TextoFormatado.
            if (!string.IsNullOrWhiteSpace(texto))
                _linhas.Add(texto);
        }

        private readonly List<string> _linhas = new List<string>();

        protected MensagemPromocional()
        {
        }
    }
}
