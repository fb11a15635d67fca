/*
 * Placeholder account whose getters return fixed empty values, including the inherited Id, Ativo,
 * DataInclusao and Versao. Only the getters are overridden, so assigning Descricao or Saldo
 * through the setters inherited from ContaDto stores a value these getters never return.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class ContaDtoNull : ContaDto
    {
        public override string Descricao => string.Empty;
        public override string CodigoContabil => string.Empty;
        public override AgenciaDto Agencia => new AgenciaDtoNull();
        public override decimal Saldo => decimal.Zero;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override System.TimeSpan Versao => System.TimeSpan.Zero;
        public override bool SaldoVisivel => true;
    }
}
