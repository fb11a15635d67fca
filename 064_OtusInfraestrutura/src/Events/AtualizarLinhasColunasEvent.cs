namespace Otus.Infraestrutura.Events
{
    using System.Collections.Generic;

    using MelriRa.Application.Main.Dto.Cadastros.Grades;

    /// <summary>
    /// Evento que informa que as Linhas e Colunas de um Produto/Serviço foram alterados.
    /// </summary>
    public class AtualizarLinhasColunasEvent
    {
        /// <summary>
        /// Construtor do evento.
        /// </summary>
        /// <param name="linhasColunas">Linhas e Colunas a serem processadas.</param>
        public AtualizarLinhasColunasEvent(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // The sequence is stored as given. A lazy source is evaluated again by each subscriber
            // that enumerates it.
            LinhasColunas = linhasColunas;
        }

        /// <summary>
        /// Obtém as Linhas e Colunas no evento.
        /// </summary>
        public IEnumerable<LinhaColunaDto> LinhasColunas { get; set; }
    }
}
