/*
 * Data record for a Conta with a TipoConta, an EmiteBoletoBancario flag, and its ContaAgencia held
 * both as object and as ContaAgenciaId.
 */
using TalriBex.ServiceG5.Types;
namespace TalriBex.ServiceG5.Objects.Contas
{
    public class Conta
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public TipoConta Tipo { get; set; }
        public bool EmiteBoletoBancario { get; set; }
        public ContaAgencia ContaAgencia { get; set; }
        public int ContaAgenciaId { get; set; }
    }
}
