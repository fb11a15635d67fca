/*
 * Builds a read-only commission record from an employee. The commission type is always Operador
 * and the calculation base is always Recebimentos; only the code and the percentage come from the
 * employee.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Comissao
    {
        public Comissao(Tb_Funcionario funcionario)
        {
            Codigo = funcionario.Id_Funcionario;
            TipoComissao = TipoComissao.Operador;
            TipoBaseCalculoComissao = TipoBaseCalculoComissao.Recebimentos;
            // An employee with no Comissao row gets a percentage of zero instead of null.
            Percentual = funcionario.Comissao?.Por_Comissao.ToDecimal() ?? decimal.Zero;
        }

        public int Codigo { get; }
        public TipoComissao TipoComissao { get; }
        public TipoBaseCalculoComissao TipoBaseCalculoComissao { get; }
        public decimal Percentual { get; }

    }
}
