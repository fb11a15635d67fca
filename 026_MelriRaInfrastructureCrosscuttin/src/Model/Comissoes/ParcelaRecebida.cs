/*
 * Commission type code 2; TiposComissao.ObterPorCodigo(2) returns a new instance of it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Comissoes
{
    /// <summary>
    /// Parcela recebida (code 2).
    /// </summary>
    public class ParcelaRecebida : TipoComissao
    {
        public ParcelaRecebida() : base(2, "Parcela recebida")
        {
        }
    }
}
