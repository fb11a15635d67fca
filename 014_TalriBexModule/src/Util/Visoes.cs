/*
 * View names for region navigation; the Dbf system passes RelacaoDbf. NavegacaoPersonalizada uses
 * nameof, so its value equals its identifier, while the others end in "View".
 */
namespace TalriBex.Module.Util
{
    public class Visoes
    {
        public const string Conversao = "ConversaoView";
        public const string Configuracao = "ConfiguracaoView";
        public const string DialogoPergunta = "DialogoPerguntaView";
        public const string DialogoAviso = "DialogoAvisoView";
        public const string Mensagem = "MensagemView";
        public const string RelacaoXmlDfe = "RelacaoView";
        public const string RelacaoDbf = "RelacaoDbfView";
        public const string Aguardando = "AguardandoView";
        public const string NavegacaoPersonalizada = nameof(NavegacaoPersonalizada);
    }
}
