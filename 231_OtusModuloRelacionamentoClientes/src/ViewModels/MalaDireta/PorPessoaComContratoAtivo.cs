/*
 * Mailing-list type that selects people with an active contract, under code 5.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class PorPessoaComContratoAtivo : Tipo
    {
        public override int Codigo => 5;

        public override string Descricao => "Pessoas com contrato ativo";
    }
}
