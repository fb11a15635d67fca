/*
 * Builds a serializable grid with an id, an active flag, a description and a list of items.
 * SetarGrade and SetarGradeItem are independent of each other. Each SetarGradeItem call creates
 * one GradeItemConversao whose line and column resolve their references when created, and then
 * appends it.
 */
using TalriBex.Framework.Models.Cadastros.Grades.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.Grades
{
    [DataContract(Name = "grid")]
    public class GradeConversao
    {
        [DataMember(Name = "cod", Order = 1)]
        public int Id { get; private set; }

        [DataMember(Name = "estado", Order = 2)]
        public bool Ativo { get; private set; }

        [DataMember(Name = "descricao", Order = 3)]
        public string Descricao { get; private set; }

        [DataMember(Name = "itens", Order = 4)]
        public IList<GradeItemConversao> GradeItens { get; }

        public GradeConversao()
        {
            // This list is created once and is only ever added to, so items keep their call order
            // and repeated line/column pairs are all kept.
            GradeItens = new List<GradeItemConversao>();
        }

        public void SetarGrade(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
        }

        public void SetarGradeItem(string linha, string coluna)
        {
            var gradeItemConversao = new GradeItemConversao();

            gradeItemConversao.SetarLinha(linha);
            gradeItemConversao.SetarColuna(coluna);

            AdicionarGradeItem(gradeItemConversao);
        }

        private void AdicionarGradeItem(GradeItemConversao gradeItemConversao)
        {
            GradeItens.Add(gradeItemConversao);
        }

    }
}
