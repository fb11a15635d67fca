using System.Collections.Generic;

namespace Servidor.Modulo.Configuracoes.Models
{
    public class CadastroManutencao
    {
        private CadastroManutencao(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public const int CodigoSegmentacao = 1;
        public const int CodigoNaturezaOperacao = 2;

        public int Codigo { get; }
        public string Descricao { get; }

        /// <summary>
        /// A new list is built on every read, so two reads return distinct instances; compare
        /// entries by Codigo, not by reference.
        /// </summary>
        public static IEnumerable<CadastroManutencao> Todos => new List<CadastroManutencao>
        {
            new CadastroManutencao(CodigoSegmentacao, "Segmentações"),
            new CadastroManutencao(CodigoNaturezaOperacao, "Naturezas de operação")
        };
    }
}
