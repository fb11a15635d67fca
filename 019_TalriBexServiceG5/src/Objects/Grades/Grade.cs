/*
 * A Grade with an Ativo flag, a Descricao and its GradeItens, an enumerable of GradeItem.
 */
using System.Collections.Generic;
namespace TalriBex.ServiceG5.Objects.Grades
{
    public class Grade
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public IEnumerable<GradeItem> GradeItens { get; set; }
    }
}
