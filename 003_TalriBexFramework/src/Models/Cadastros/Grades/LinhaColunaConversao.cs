/*
 * Registers each distinct grid line/column description once per process. LinhaColunaBaseConversao
 * keeps one static instance whose LinhasColunas list records every trimmed description already
 * accepted, and SetarLinhaColuna checks that list before filling its own fields.
 */
using TalriBex.Framework.Models.Cadastros.Grades.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.Grades
{
    public class LinhaColunaBaseConversao
    {
        public IList<string> LinhasColunas = new List<string>();
        private static LinhaColunaBaseConversao _linhaColunaBaseConversao = null;

        public static LinhaColunaBaseConversao Init()
        {
            // The instance is created lazily on the first call and then shared by every
            // LinhaColunaConversao for the rest of the process.
            return _linhaColunaBaseConversao ?? (_linhaColunaBaseConversao = new LinhaColunaBaseConversao());
        }
    }

    [DataContract(Name = "linhacoluna")]
    public class LinhaColunaConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "descricao", Order = 2)]
        public LinhaColuna LinhaColuna { get; private set; } = new LinhaColunaNull();

        public void SetarLinhaColuna(int id, string linhaColuna)
        {
            var linhaColunaBaseConversao = LinhaColunaBaseConversao.Init();

            // The match is case-sensitive on the trimmed text. For example, after "P " is
            // accepted, a later "P" returns here, leaving Id at 0 and LinhaColuna as the null
            // object. A null argument throws NullReferenceException.
            if (linhaColunaBaseConversao.LinhasColunas.Contains(linhaColuna.Trim()))
            {
                return;
            }

            Id = id;
            LinhaColuna = new LinhaColuna(linhaColuna.Trim());

            linhaColunaBaseConversao.LinhasColunas.Add(linhaColuna.Trim());
        }
    }
}
