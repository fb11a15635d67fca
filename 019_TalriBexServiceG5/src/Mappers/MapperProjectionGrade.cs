/*
 * Builds Grade objects from query rows whose first element is a Grade. Columns and rows are
 * collected first, so each grid item can be mapped with its matching column and row. Items are
 * then attached to their grade by GradeId, and only grades with at least one item are returned.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Objects.Grupos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionGrade : MapperProjection<Grade>
    {
        private readonly MapperProjectionGradeItem _mapperProjectionGradeItem;

        private readonly MapperProjectionGradeLinha _mapperProjectionGradeLinha;
        private readonly MapperProjectionGradeColuna _mapperProjectionGradeColuna;

        public MapperProjectionGrade() : base()
        {
            _mapperProjectionGradeItem = new MapperProjectionGradeItem();
            _mapperProjectionGradeLinha = new MapperProjectionGradeLinha();
            _mapperProjectionGradeColuna = new MapperProjectionGradeColuna();
        }

        public override IEnumerable<Grade> Map(IEnumerable<object[]> allObjs)
        {
            List<Grade> grades = new List<Grade>();

            List<GradeColuna> gradesColunas = _mapperProjectionGradeColuna.Get(allObjs).ToList();
            List<GradeLinha> gradesLinhas = _mapperProjectionGradeLinha.Get(allObjs).ToList();
            // Each item is mapped with the column and row whose Id matches its GradeColunaId and
            // GradeLinhaId; FirstOrDefault passes null when none matches.
            List<GradeItem> gradeItens = _mapperProjectionGradeItem.Get(allObjs).Select(gradeItem => _mapperProjectionGradeItem.Map(gradeItem, new object[] 
            {
                gradesColunas.FirstOrDefault(gradeColuna => gradeColuna.Id == gradeItem.GradeColunaId),
                gradesLinhas.FirstOrDefault(gradeLinha => gradeLinha.Id == gradeItem.GradeLinhaId)
            })).ToList();

            // Rows are grouped by the Id of the Grade in element 0, and only the first row of each
            // group is kept, so a grade repeated across joined rows is built once.
            foreach (object[] obj in allObjs.GroupBy(grade => ((Grade)grade[0]).Id).Select(x => x.FirstOrDefault()))
            {
                Grade grade = obj.To<Grade>();

                grade.GradeItens = gradeItens.Where(x => x.GradeId == grade.Id);

                if (grade.GradeItens.Any())
                {
                    grades.Add(grade);
                }
            }

            return grades;
        }
    }
}
