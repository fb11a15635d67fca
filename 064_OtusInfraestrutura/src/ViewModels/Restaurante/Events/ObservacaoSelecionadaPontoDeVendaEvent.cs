/*
 * Message carrying an Observacao text for the PontoDeVenda side. The string is stored as given,
 * null included, and stays settable.
 */
namespace Otus.Infraestrutura.ViewModels.Restaurante.Events  
{
    public class ObservacaoSelecionadaPontoDeVendaEvent
    {
        public ObservacaoSelecionadaPontoDeVendaEvent(string observacao)
        {
            Observacao = observacao;
        }

        public string Observacao { get; set; }
    }
}
