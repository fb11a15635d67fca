/*
 * Medicine details: registration code, CodigoAbcFarma, Tipo, formula, active ingredient, lab,
 * therapeutic class, units, presentation unit price and the LoteMedicamento batches.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class Medicamento
    {
        public int Id { get; set; }

        public string RegistroMinisterioSaude { get; set; }

        public string CodigoAbcFarma { get; set; }

        public TipoMedicamento Tipo { get; set; }

        public string Formula { get; set; }

        /// <summary>
        /// Batches link back through LoteMedicamento.MedicamentoId; this collection starts null.
        /// </summary>
        public IEnumerable<LoteMedicamento> LoteMedicamentos { get; set; }

        public ClasseTerapeutica ClasseTerapeutica { get; set; }

        public UnidadeMedidaMedicamento UnidadeMedidaMedicamento { get; set; }

        public UsoProlongado UsoProlongado { get; set; }

        public decimal PrecoUnitarioApresentacao { get; set; }

        public UnidadeFarmacotecnica UnidadeFarmacotecnica { get; set; }

        public decimal QuantidadeUnidadeFarmacotecnica { get; set; }

        /// <summary>
        /// Nothing here ties this flag to LoteMedicamentos, so it can be true with no batches or
        /// false with some.
        /// </summary>
        public bool ControleDeLote { get; set; }

        public string PrincipioAtivo { get; set; }

        public string Laboratorio { get; set; }
    }
}
