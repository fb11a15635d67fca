/*
 * Holds one record for voiding a range of fiscal document numbers. It stores the model, series,
 * CNPJ, justification, the first and last numbers of the range and the year.
 */
namespace TalriBex.Framework.Models.Movimentacoes
{
    public class InutilizacaoConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public int Modelo { get; private set; }
        public string Serie { get; private set; }
        public string Cnpj { get; private set; }
        public string Justificativa { get; private set; }
        public int NumeroInicial { get; private set; }
        public int NumeroFinal { get; private set; }
        public int Ano { get; private set; }

        /// <summary>
        /// Sets all nine properties in one call. The setters are private, so this method is the
        /// only way to fill them.
        /// </summary>
        public void SetarInutilizacao(int id, bool ativo, int modelo, string serie, string cnpj, string justificativa, int numeroInicial, int numeroFinal, int ano)
        {
            Id = id;
            Ativo = ativo;
            Modelo = modelo;
            Serie = serie;
            Cnpj = cnpj;
            Justificativa = justificativa;
            NumeroInicial = numeroInicial;
            NumeroFinal = numeroFinal;
            Ano = ano;
        }
    }
}
