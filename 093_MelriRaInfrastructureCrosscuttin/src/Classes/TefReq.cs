using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// The request handed to the manager: a header (000-000, the operation such as CRT, CNF, ATV),
    /// an identification (001-000) that the manager's status and answer repeat, the fields of the
    /// operation, and the closing 999-999 = 0.
    /// </summary>
    public class TefReq
    {
        public TefArquivo Conteudo { get; private set; } = new TefArquivo();

        public string Header { get; private set; } = string.Empty;

        public int Id { get; private set; }

        /// <summary>
        /// Fuel items of a card sale, kept for the log: the file layout has no field for them.
        /// </summary>
        public IList<TefCombustivel> Combustiveis { get; } = new List<TefCombustivel>();

        public void Iniciar(string header, int id)
        {
            Conteudo.Limpar();
            Combustiveis.Clear();
            Header = header;
            Id = id;
            Gravar(0, header);
            Gravar(1, new TefInformacao { AsInteger = id });
        }

        /// <summary>
        /// A blank value writes no line.
        /// </summary>
        public void Gravar(int identificacao, string informacao, int sequencia = 0)
        {
            Conteudo.GravarInformacao(identificacao, sequencia, informacao);
        }

        public void Gravar(int identificacao, TefInformacao informacao, int sequencia = 0)
        {
            Conteudo.GravarInformacao(identificacao, sequencia, informacao);
        }

        public void Finalizar()
        {
            Gravar(999, "0", 999);
        }
    }
}
