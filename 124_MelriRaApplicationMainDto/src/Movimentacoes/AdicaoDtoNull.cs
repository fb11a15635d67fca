/*
 * Gives an AdicaoDto whose getters always return zero or empty strings. Values assigned through
 * the inherited setters are stored but never read back.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class AdicaoDtoNull : AdicaoDto
    {
        public override int Numero { get { return 0; } }

        public override int Sequencia { get { return 0; } }

        public override string CodigoFabricante { get { return string.Empty; } }

        public override decimal ValorDesconto { get { return 0; } }

        public override string NumeroDrawback { get { return string.Empty; } }
    }
}
