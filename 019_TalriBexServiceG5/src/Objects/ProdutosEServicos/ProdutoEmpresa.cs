/*
 * Per-company stock record: current, minimum and maximum decimal quantities, a storage location,
 * the Serial and ProdutoGrade rows it owns, and a state taxation link by id. Serial rows point
 * back here through Serial.ProdutoEmpresaId.
 */
using TalriBex.ServiceG5.Objects.Seriais;
using System.Collections.Generic;
using TalriBex.ServiceG5.Objects.Grades;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class ProdutoEmpresa
    {
        public int Id { get; set; }

        public decimal Quantidade { get; set; }

        public decimal QuantidadeMinima { get; set; }

        public decimal QuantidadeMaxima { get; set; }

        public string Localizacao { get; set; }

        public IEnumerable<Serial> Seriais { get; set; }

        public IEnumerable<ProdutoGrade> ProdutoGrades { get; set; }

        public int ProdutoTributacaoEstadualId { get; set; }
    }
}
