/*
 * Receipt-side quitação view model. It builds a receipt totalization over the Dto's parcelas and
 * locked values and re-raises Valido on every totalization change. It checks client credits when
 * the received value changes to a positive amount. Once projected, it calls
 * RemoverEspecieValeCredito if the parcelas belong to more than one person. It also supplies
 * receipt titles, the date-edit permission and its own form.
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Models;
    using System.ComponentModel;
    using System.Linq;

    public class QuitacaoRecebimentoViewModel : QuitacaoViewModel
    {
        public QuitacaoRecebimentoViewModel()
        {
        }

        public QuitacaoRecebimentoViewModel(QuitacaoDto dto) : base(dto)
        {
            Totalizacao = new TotalizacaoRecebimentoViewModel(Dto.Parcelas, Dto.ValoresTravados);
            Totalizacao.PropertyChanged += TotalizacaoOnPropertyChanged;
        }

        private void TotalizacaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Credits are checked only when ValorRecebido itself changed and is above zero. A
            // change to another property, or a received value of 0, skips the check but still
            // raises Valido.
            if (propertyChangedEventArgs.PropertyName.Equals(nameof(Totalizacao.ValorRecebido)) && Totalizacao.ValorRecebido > 0)
            {
                ValidarCreditosCliente();
            }

            RaisePropertyChanged(() => Valido);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ValidarPessoasRecebimentos();
        }

        private void ValidarPessoasRecebimentos()
        {
            // People are counted by Id here, while the title groups by name. So two parcelas with
            // different Ids but the same name still trigger RemoverEspecieValeCredito, yet the
            // title shows that single name.
            var pessoasDistintas = Dto.Parcelas.GroupBy(parcela => parcela.Pessoa.Id);
            if (pessoasDistintas.Count() > 1)
            {
                RemoverEspecieValeCredito();
            }
        }

        public override string TituloCampoDataPagamentoRecebimento
        {
            get { return "Data de recebimento"; }
        }

        public override string ToTituloFicha()
        {
            // One distinct name puts that name after the prefix. Two or more distinct names give
            // "Diversas pessoas".
            var agruparPessoas = Dto.Parcelas.GroupBy(x => x.Pessoa.Nome);

            if (agruparPessoas.Count() > 1)
                return "Recebimento de parcelas de: Diversas pessoas";

            return $"Recebimento de parcelas de: {agruparPessoas.FirstOrDefault().Key}";
        }

        public override bool PodeAlterarDataRecebimentoPagamento
        {
            get { return DadosSistema.PodeAlterarDataRecebimento; }
        }

        public override IFormulario CriarFormulario()
        {
            return new QuitacaoRecebimentoFormulario(Dto);
        }

        public override void Dispose()
        {
            // The handler is detached before the base disposes, releasing the subscription made in
            // the constructor.
            Totalizacao.PropertyChanged -= TotalizacaoOnPropertyChanged;
            base.Dispose();
        }
    }
}
