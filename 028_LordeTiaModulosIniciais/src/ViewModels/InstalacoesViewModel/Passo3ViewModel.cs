/*
 * Offers a fixed checklist of twelve installable items, each built with the same three injected
 * services, and keeps the installer's shared selection in step with it. Each item's
 * PropertyChanged goes to ItemChanged. ItemChanged recomputes Valido, ties Sincronizador to
 * Sistema and MongoDb to Sistema or Servidor, then copies the selected items into the static
 * InstaladorBase.Sistemas. MasterRemote starts selected, and Is64Bit is read once from
 * VersaoSistemaOperacional.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo3ViewModel : BindableBase, IViewModelBase
    {
        /// <summary>
        /// These services are kept only to pass on to the item constructors in CarregarItens, and
        /// every item receives the same instances.
        /// </summary>
        private readonly IEventosDeInstalacaoService _eventosDeInstalacao;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;

        public Passo3ViewModel(ICor cor, IEventosDeInstalacaoService eventosDeInstalacao, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService)
        {
            _eventosDeInstalacao = eventosDeInstalacao;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;

            Cor = cor;

            // Must come after the field assignments above, since CarregarItens builds every item
            // from those fields.
            CarregarItens();

            Is64Bit = VersaoSistemaOperacional.Is64Bit;
        }

        private void CarregarItens()
        {
            // The order in which items are added here is the order later copied into
            // InstaladorBase.Sistemas.
            Sistemas = new ObservableCollection<SistemaBase>();

            var sistema = new Sistema(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            // The handler is attached before Add, so any later change to the item, including the
            // forced ones in ItemChanged, reaches ItemChanged.
            sistema.PropertyChanged += ItemChanged;
            Sistemas.Add(sistema);

            var servidor = new Servidor(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            servidor.PropertyChanged += ItemChanged;
            Sistemas.Add(servidor);

            var delivery = new Delivery(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            delivery.PropertyChanged += ItemChanged;
            Sistemas.Add(delivery);

            var microTerminal = new MicroTerminal(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            microTerminal.PropertyChanged += ItemChanged;
            Sistemas.Add(microTerminal);

            var servidorSat = new ServidorSat(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            servidorSat.PropertyChanged += ItemChanged;
            Sistemas.Add(servidorSat);

            var servidorPosto = new ServidorPosto(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            servidorPosto.PropertyChanged += ItemChanged;
            Sistemas.Add(servidorPosto);

            var terminalConsulta = new TerminalDeConsulta(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            terminalConsulta.PropertyChanged += ItemChanged;
            Sistemas.Add(terminalConsulta);

            var servidorCardapio = new ServidorCardapio(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            servidorCardapio.PropertyChanged += ItemChanged;
            Sistemas.Add(servidorCardapio);

            var masterRemote = new MasterRemote(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            masterRemote.PropertyChanged += ItemChanged;
            Sistemas.Add(masterRemote);
            // MasterRemote is selected after its handler is attached, so ItemChanged can run while
            // Nfse, Sincronizador and MongoDb are not yet in the list; the null checks in
            // ItemChanged skip them in that case.
            Sistemas.FirstOrDefault(x => x.GetType() == typeof(MasterRemote)).Selecionado = true;

            var nfse = new Nfse(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            nfse.PropertyChanged += ItemChanged;
            Sistemas.Add(nfse);

            var sincronizador = new Sincronizador(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            sincronizador.PropertyChanged += ItemChanged;
            Sistemas.Add(sincronizador);

            var mongodb = new MongoDb(_eventosDeInstalacao, _arquivoService, _registroWindowsService);
            mongodb.PropertyChanged += ItemChanged;
            Sistemas.Add(mongodb);
        }

        private void ItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // True when at least one item is selected, and computed before the forced dependencies
            // below.
            Valido = Sistemas.Any(x => x.Selecionado);

            // Sincronizador mirrors Sistema: selecting or clearing Sistema selects or clears it,
            // overriding the user's own choice.
            var sincronizador = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sincronizador));
            if (sincronizador != null)
                sincronizador.Selecionado = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sistema)).Selecionado;

            // MongoDb is selected when Sistema or Servidor is, and with both cleared it is cleared
            // even if ticked by hand.
            var mongoDb = Sistemas.FirstOrDefault(x => x.GetType() == typeof(MongoDb));
            if (mongoDb != null)
                mongoDb.Selecionado = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sistema)).Selecionado || Sistemas.FirstOrDefault(x => x.GetType() == typeof(Servidor)).Selecionado;

            var nfse = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Nfse));
            if (nfse != null)
                nfse.Selecionado = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Nfse)).Selecionado;

            var remote = Sistemas.FirstOrDefault(x => x.GetType() == typeof(MasterRemote));
            if (remote != null)
                remote.Selecionado = Sistemas.FirstOrDefault(x => x.GetType() == typeof(MasterRemote)).Selecionado;

            // Replaces the shared list with a fresh snapshot in Sistemas order. For example, with
            // only Sistema and MasterRemote ticked, the snapshot is Sistema, MasterRemote,
            // Sincronizador, MongoDb.
            InstaladorBase.Sistemas = new List<SistemaBase>(Sistemas.Where(x => x.Selecionado));
        }

        /// <summary>
        /// DevExpress BindableBase stores these values and raises PropertyChanged when a set
        /// changes them.
        /// </summary>
        public bool Is64Bit
        {
            get { return GetProperty(() => Is64Bit); }
            set { SetProperty(() => Is64Bit, value); }
        }

        public ICor Cor { get; }

        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }

        /// <summary>
        /// Assigning a new collection here skips CarregarItens, so its items would lack the
        /// ItemChanged subscription.
        /// </summary>
        public ObservableCollection<SistemaBase> Sistemas { get; set; }

        public string DescricaoBotaoAvancar
        {
            get { return "Avançar"; }
        }

        /// <summary>
        /// Has no body, since ItemChanged has already sent the selection to
        /// InstaladorBase.Sistemas.
        /// </summary>
        public void Avancar()
        { }
    }
}
