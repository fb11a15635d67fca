/*
 * Records an inutilized NF-e number range from NumeroInicial to NumeroFinal for a year, model,
 * series and Cnpj, with Justificativa, protocol number and situation code and text.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoNfeInutilizada
    {
        public DateTime DataInclusao { get; set; }
        public bool Ativo { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so it can stay empty while the rest of the record is filled.
        /// </summary>
        public DateTime? DataHora { get; set; }
        public string NumeroProtocolo { get; set; }
        public string CodigoSituacao { get; set; }
        public string DescricaoSituacao { get; set; }
        public int Ano { get; set; }
        public int Modelo { get; set; }
        public string Serie { get; set; }
        public int NumeroInicial { get; set; }
        public int NumeroFinal { get; set; }
        public string Cnpj { get; set; }
        public string Justificativa { get; set; }
    }
}
