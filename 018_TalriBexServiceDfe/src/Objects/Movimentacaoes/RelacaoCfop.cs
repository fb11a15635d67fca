/*
 * Mutable pair linking an entry CFOP code to an exit CFOP code.
 */
namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class RelacaoCfop
    {
        public int CfopEntrada { get; set; }

        public int CfopSaida { get; set; }
    }
}
