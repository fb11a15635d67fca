/*
 * Message carrying an Observacao text for the Retaguarda side. The string is stored as given, null
 * included, and stays settable.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events  
{
    public class ObservacaoSelecionadaRetaguardaEvent
    {
        public ObservacaoSelecionadaRetaguardaEvent(string observacao)
        {
            Observacao = observacao;
        }

        public string Observacao { get; set; }
    }
}
