/*
 * Wraps a movement DTO for the NFC-e shift summary panel, copies its situation description into a
 * bindable property and holds an optional message.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Eventos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class InformacaoPainelResumoNfceTurno : BindableBase
    {
        public InformacaoPainelResumoNfceTurno(MovimentacaoBaseDto dto)
        {
            Dto = dto;
            Situacao = dto.Situacao.Descricao;
        }

        public MovimentacaoBaseDto Dto { get; set; }

        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        /// <summary>
        /// Computed on each read rather than stored; it is true whenever Mensagem has text.
        /// </summary>
        public bool MostrarMensagem => !string.IsNullOrEmpty(Mensagem);


        /// <summary>
        /// Replacing the DTO also refreshes Situacao, so bindings see the new description.
        /// </summary>
        public void AtualizarDto(MovimentacaoBaseDto dto)
        {
            Dto = dto;
            Situacao = dto.Situacao.Descricao;
        }

        public override string ToString()
        {
            return Dto.ToString();
        }
    }
}
