/*
 * BTG charge types numbered 1 to 3: registered, unregistered, and registered with refusal of
 * automatic debit, each with a Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{
    public enum EnumTipoCobrancaBtg
    {
        [Descricao("Com Cadastramento (Cobrança Registrada)")]
        ComCadastramentoCobrancaRegistrada = 1,
        [Descricao("Sem Cadastramento (Cobrança sem Registro)")]
        SemCadastramento = 2,
        [Descricao("Com Cadastramento/Recusa do Débito Automático")]
        ComCadastramentoRecusaDoDebitoAutomatico = 3
    }
}
