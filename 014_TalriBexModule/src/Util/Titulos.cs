/*
 * Window and screen title constants for the conversion flow; the configuration and relation titles
 * share the "Conversão - " prefix.
 */
namespace TalriBex.Module.Util
{
    public class Titulos
    {
        public const string Conversao = "Conversão";
        public const string Configuracao = "Conversão - Configuração";
        public const string RelacaoDbf = "Conversão - Relação DBF";
        public const string RelacaoXmlDfe = "Conversão - Relação Produto e Serviço/Pagamentos e Recebimentos";
    }
}
