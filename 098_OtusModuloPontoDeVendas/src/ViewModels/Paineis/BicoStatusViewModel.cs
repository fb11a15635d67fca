/*
 * Presents one fuel nozzle's status for binding and turns the operator's Enter command into an
 * authorize or stop request. Atualizar copies every field from a BicoStatus snapshot and derives
 * the command hint. ExecutarComando and PodeExecutarComando both depend on StatusBico, which only
 * Atualizar changes. The private helpers publish a request and set the displayed text to "Aguarde"
 * until the next snapshot arrives.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class BicoStatusViewModel : BindableBase
    {
        private readonly IEventPublisher _eventPublisher;

        public BicoStatusViewModel(BicoStatus bicoStatus, IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            // Filling the properties through Atualizar keeps construction and later refreshes
            // consistent.
            Atualizar(bicoStatus);
        }

        public int NumeroBico
        {
            get { return GetProperty(() => NumeroBico); }
            set { SetProperty(() => NumeroBico, value); }
        }

        public string Combustivel
        {
            get { return GetProperty(() => Combustivel); }
            set { SetProperty(() => Combustivel, value); }
        }

        public string DescricaoComando
        {
            get { return GetProperty(() => DescricaoComando); }
            set { SetProperty(() => DescricaoComando, value); }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() => Preco, value); }
        }

        public string Status
        {
            get { return GetProperty(() => Status); }
            set { SetProperty(() => Status, value); }
        }

        public StatusBico StatusBico
        {
            get { return GetProperty(() => StatusBico); }
            set { SetProperty(() => StatusBico, value); }
        }

        public string IdBico { get; set; }

        /// <summary>
        /// Status holds the enum's description text, while StatusBico keeps the raw value that
        /// drives commands.
        /// </summary>
        public void Atualizar(BicoStatus bicoStatus)
        {
            IdBico = bicoStatus.IdBico;
            NumeroBico = bicoStatus.BicoNoSoftware;
            Combustivel = bicoStatus.Combustivel;
            Preco = bicoStatus.Preco;
            Status = bicoStatus.Status.RetornarDescricao();
            StatusBico = bicoStatus.Status;

            // Only Abastecendo and Livre get a hint, matching the two states PodeExecutarComando
            // accepts. Every other status shows an empty string.
            DescricaoComando = StatusBico == StatusBico.Abastecendo
                ? "Enter - Parar"
                : StatusBico == StatusBico.Livre
                ? $"Enter - Autorizar"
                : string.Empty;
        }

        private void Autorizar()
        {
            _eventPublisher.Publish(new AutorizarAbastecimentoRequest(IdBico));
            // This changes only the display text. StatusBico stays unchanged until a new snapshot
            // is passed to Atualizar.
            Status = "Aguarde";
        }

        private void Parar()
        {
            _eventPublisher.Publish(new PararAbastecimentoRequest(IdBico));
            Status = "Aguarde";
        }

        /// <summary>
        /// The two checks run in sequence. Autorizar changes only Status, not StatusBico, so a
        /// Livre nozzle triggers only the authorize request. An Abastecendo nozzle triggers only
        /// the stop request, and any other state publishes nothing.
        /// </summary>
        public void ExecutarComando()
        {
            if (StatusBico == StatusBico.Livre)
            {
                Autorizar();
            }

            if (StatusBico == StatusBico.Abastecendo)
            {
                Parar();
            }
        }

        public bool PodeExecutarComando()
        {
            return StatusBico == StatusBico.Abastecendo || StatusBico == StatusBico.Livre;
        }
    }
}
