/*
 * Supplies a placeholder Medicamento with every text argument empty, both decimals zero, and a
 * fixed member chosen for each enum. Code holding a Medicamento can therefore read fields without
 * null checks.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class MedicamentoNull : Medicamento
    {
        public MedicamentoNull() : base(string.Empty, string.Empty, string.Empty, decimal.Zero, decimal.Zero,
                                        string.Empty, string.Empty, UsoProlongado.Nao, TipoMedicamento.EticoOuDeMarca,
                                        ClasseTerapeutica.SujeitoAControleEspecial, UnidadeMedidaMedicamento.Frascos,
                                        UnidadeFarmacotecnica.Tira, string.Empty) { }
    }
}
