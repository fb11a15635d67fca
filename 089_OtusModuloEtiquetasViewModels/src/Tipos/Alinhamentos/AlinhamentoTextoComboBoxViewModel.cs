/*
 * Offers the three alignment options Esquerda, Centro and Direita, with codes 1, 3 and 2, as a
 * selectable list. It preselects the option whose Codigo matches the stored code, or the first
 * option when the code is 0.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos
{
    public class AlinhamentoTextoComboBoxViewModel : Lista<AlinhamentoTexto>
    {
        public AlinhamentoTextoComboBoxViewModel(int codigoAlinhamento)
        {
            Adicionar(new Esquerda());
            Adicionar(new Centro());
            Adicionar(new Direita());

            if (codigoAlinhamento == 0)
            {
                PosicionarNoPrimeiro();
            }
            else
            {
                // For example, a code of 2 selects Direita; the handler below is subscribed only
                // afterwards, so it does not act on this initial positioning.
                Posicionar(x => x.Codigo == codigoAlinhamento);
            }

            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }

        private void OnAlterouItemSelecionadoEvent(object sender, AlinhamentoTexto alinhamentoTexto)
        {
            // When the selection is cleared, it falls back to the first option, Esquerda.
            if (alinhamentoTexto == null)
            {
                PosicionarNoPrimeiro();
            }
        }

        public override void Dispose()
        {
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;

            base.Dispose();
        }
    }
}
