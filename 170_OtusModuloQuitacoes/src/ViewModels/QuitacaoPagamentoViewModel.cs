/*
 * Payment-side quitação view model. It builds a payment totalization over the Dto's parcelas and
 * locked values and re-raises Valido whenever that totalization changes. It also supplies payment
 * titles, the date-edit permission and its own form. The handler attached in the constructor is
 * detached again in Dispose.
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Models;
    using System.ComponentModel;
    using System.Linq;

    public class QuitacaoPagamentoViewModel : QuitacaoViewModel
    {
        public QuitacaoPagamentoViewModel()
        {
        }

        public QuitacaoPagamentoViewModel(QuitacaoDto dto) : base(dto)
        {
            Totalizacao = new TotalizacaoPagamentoViewModel(Dto.Parcelas, Dto.ValoresTravados);
            Totalizacao.PropertyChanged += TotalizacaoOnPropertyChanged;
        }

        private void TotalizacaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any change to the totalization can affect validity, so Valido is raised whichever
            // property changed.
            RaisePropertyChanged(() => Valido);
        }

        public override string TituloCampoDataPagamentoRecebimento
        {
            get { return "Data de pagamento"; }
        }

        public override string ToTituloFicha()
        {
            // Groups by person name. If every parcela has the same name, that name follows the
            // prefix. Two or more distinct names give the "Diversas pessoas" title.
            var agruparPessoas = Dto.Parcelas.GroupBy(x => x.Pessoa.Nome);

            if (agruparPessoas.Count() > 1)
                return "Pagamento de parcelas de: Diversas pessoas";

            return $"Pagamento de parcelas de: {agruparPessoas.FirstOrDefault().Key}";
        }

        public override bool PodeAlterarDataRecebimentoPagamento
        {
            get { return DadosSistema.PodeAlterarDataPagamento; }
        }

        public override IFormulario CriarFormulario()
        {
            return new QuitacaoPagamentoFormulario(Dto);
        }

        public override void Dispose()
        {
            // Unsubscribes before the base disposes, so the totalization no longer holds a
            // reference to this view model through the handler.
            Totalizacao.PropertyChanged -= TotalizacaoOnPropertyChanged;
            base.Dispose();
        }
    }
}
