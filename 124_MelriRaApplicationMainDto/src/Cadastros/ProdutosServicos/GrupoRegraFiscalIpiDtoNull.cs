/*
 * Null-object IPI group whose getters return empty strings and zero, unlike the base, whose
 * strings start null. The setters come from the base, so assigning a value changes nothing these
 * getters return.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class GrupoRegraFiscalIpiDtoNull : GrupoRegraFiscalIpiDto
    {
        public override string CstEntrada { get { return string.Empty; } }
        public override string CstSaida { get { return string.Empty; } }
        public override decimal PercentualIpi { get { return decimal.Zero; } }
        public override string CodigoEnquadramento { get { return string.Empty; } }
    }
}
