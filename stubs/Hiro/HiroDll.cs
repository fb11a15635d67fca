// Stand-in for the Hiro controller library's entry class (not served), a device, not rebuilt: it holds
// the communication settings that the code writes to the library's registry entry.
using Hiro.Enumeracoes;

namespace Hiro
{
    public class HiroDll
    {
        public ETipoComunicacao TipoComunicacao { get; private set; }
        public string[] Configuracoes { get; private set; } = new string[0];

        public void SetConfiguracoesNoRegistro(ETipoComunicacao tipoComunicacao, string[] configuracoes)
        {
            TipoComunicacao = tipoComunicacao;
            Configuracoes = configuracoes;
        }
    }
}
