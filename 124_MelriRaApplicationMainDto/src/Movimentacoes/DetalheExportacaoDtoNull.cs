/*
 * Null-object export detail whose getters always return zero or empty, while the inherited setters
 * still store values that these getters never read back.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class DetalheExportacaoDtoNull : DetalheExportacaoDto
    {
        public override int NumeroDrawback => 0;
        public override int NumeroRegistroExportacao => 0;
        public override string ChaveAcessoNfeExportacao => string.Empty;
        public override decimal QuantidadeExportacao => decimal.Zero;
    }
}
