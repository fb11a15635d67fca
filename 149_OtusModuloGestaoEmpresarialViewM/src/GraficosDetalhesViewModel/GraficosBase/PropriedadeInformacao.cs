/*
 * Pairs two strings, a property label and its information text. Both are set in the constructor
 * and can be changed only by derived classes.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase
{
    public class PropriedadeInformacao
    {
        public PropriedadeInformacao(string propriedade, string informacao)
        {
            Propriedade = propriedade;
            Informacao = informacao;
        }

        public string Propriedade { get; protected set; } 
        public string Informacao { get; protected set; } 
    }
}
