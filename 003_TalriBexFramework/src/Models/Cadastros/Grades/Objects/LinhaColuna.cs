/*
 * Represents a grid line or column value by its trimmed description plus a reference id looked up
 * in InformacaoPropriedade.LinhasColunasGrade. LinhaColunaNull passes an empty string, so both of
 * its properties stay null.
 */
using TalriBex.Framework.Services.Dados;
using System.Linq;
using System.Runtime.Serialization;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Grades.Objects
{
    public class LinhaColunaNull : LinhaColuna
    {
        public LinhaColunaNull() : base(string.Empty)
        {
        }
    }

    [DataContract(Name = "value")]
    public class LinhaColuna
    {
        [DataMember(Name = "cod")]
        public string LinhaColunaReferencia { get; }

        [DataMember(Name = "descricao")]
        public string Descricao { get; }

        public LinhaColuna(string descricao)
        {
            if (descricao.IsNullOrEmpty())
            {
                return;
            }

            // This is null when no entry has the trimmed description, and SingleOrDefault throws
            // if more than one entry does.
            LinhaColunaReferencia =
                InformacaoPropriedade.LinhasColunasGrade[descricao.Trim()].SingleOrDefault()?.ObjectId;

            Descricao = descricao.Trim();
        }
    }
}
