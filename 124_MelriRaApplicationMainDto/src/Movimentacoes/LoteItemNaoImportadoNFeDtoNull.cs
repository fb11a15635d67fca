/*
 * Null object whose number is always empty and whose dates are always DateTime.MinValue, whatever
 * is assigned.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;

    public class LoteItemNaoImportadoNFeDtoNull : LoteItemNaoImportadoNFeDto
    {
        public override string Numero => string.Empty;

        public override DateTime DataFabricacao => DateTime.MinValue;

        public override DateTime DataValidade => DateTime.MinValue;
    }
}
