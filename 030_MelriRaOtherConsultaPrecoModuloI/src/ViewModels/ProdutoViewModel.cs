/*
 * Shows the result of a price lookup and owns the actor that talks to the price server. Pesquisar
 * clears the fields and sends a PesquisarProdutoRequest to the actor. Answers come back as
 * published events, whose handlers fill in the description, price and image, or a message.
 * CriarAtor builds a fresh actor and sends it a ConnectRequest in three cases: when the
 * configuration changes, when the server is reported unreachable, and once at construction. It
 * does this only if a server IP is set.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Imaging;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Other.ConsultaPreco.Infraestrutura;
using MelriRa.Other.ConsultaPreco.Infraestrutura.Events;
using MelriRa.Other.ConsultaPreco.Main;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais.ViewModels
{
    public class ProdutoViewModel : UpdateViewBindableBase
    {
        #region Atributos

        private ConfiguracaoConsultaPreco _configuracaoConsultaPreco;
        private readonly IClientActorSystem _clientActorSystem;
        /// <summary>
        /// This stays null until a configuration with a server IP has been seen, and Pesquisar
        /// checks for that case.
        /// </summary>
        private IActorRef _actor;

        #endregion

        #region Construtores

        public ProdutoViewModel(IEventPublisher eventPublisher,
                                ConfiguracaoConsultaPreco configuracaoConsultaPreco,
                                IClientActorSystem clientActorSystem)
        {
            _configuracaoConsultaPreco = configuracaoConsultaPreco;
            _clientActorSystem = clientActorSystem;

            eventPublisher.GetEvent<ConfiguracaoConsultaPreco>(configuracao =>
            {
                _configuracaoConsultaPreco = configuracao;
                CriarAtor();
            });

            // After an unreachable-server message the actor is rebuilt, so the next search tries a
            // fresh connection.
            eventPublisher.GetEvent<ConsultaPrecoSemConexaoServidor>(response =>
            {
                Limpar();
                Mensagem = response.Mensagem.ToUpper();
                CriarAtor();
            });

            eventPublisher.GetEvent<ProdutoNaoLocalizadoResponse>(response =>
            {
                Limpar();
                Mensagem = response.Mensagem.ToUpper();
            });

            eventPublisher.GetEvent<PesquisarProdutoResponse>(response =>
            {
                // Image bytes are decompressed and then turned into a BitmapSource. All field
                // changes for a found product are applied inside ThreadPrincipal.Executar.
                ThreadPrincipal.Executar(() =>
                {
                    Limpar();
                    Descricao = response.Descricao.ToUpper();
                    Preco = response.Preco;
                    Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(response.Imagem));
                });
            });

            // The column width is a third of the main window's width, so a 1200-wide window gives
            // 400. It is read once, so later resizing does not change it.
            var largura = Application.Current.MainWindow.Width;
            Largura = largura / 3;
            CriarAtor();
        }

        #endregion

        #region Metodos Protegidos

        private void CriarAtor()
        {
            // Without an IP, no actor is made and any existing one is kept.
            if (string.IsNullOrEmpty(_configuracaoConsultaPreco.IpServidor))
            {
                return;
            }

            // Any existing actor is finalized, and the client actor system reloaded, before its
            // replacement is created.
            if (HelperObject.IsNotNull(_actor))
            {
                _clientActorSystem.Finalizar(_actor);
                _clientActorSystem.Reload();
            }

            _actor = _clientActorSystem.Criar<ConsultaPrecoClientActor>();
            // The connect request carries the IP from the current configuration. Later search
            // requests go through this same actor.
            _actor.Tell(new ConnectRequest { Ip = _configuracaoConsultaPreco.IpServidor});
        }

        #endregion

        #region Propriedades

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public decimal Preco
        {
            get { return GetProperty(() => Preco); }
            set { SetProperty(() =>Preco, value); }
        }

        public BitmapSource Imagem
        {
            get { return GetProperty(() => Imagem); }
            set { SetProperty(() =>Imagem, value); }
        }

        public double Largura
        {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        #endregion

        #region Metodos Publicos

        private void Limpar()
        {
            Descricao = string.Empty;
            Mensagem = string.Empty;
            // The price resets to -1 rather than 0, so a cleared price differs from a zero price.
            Preco = -1;
            Imagem = null;
        }

        public void Pesquisar(string codigoBarras)
        {
            // Fields are cleared before sending, so an earlier result is not shown during the new
            // search.
            Limpar();

            // A null actor means no configuration with a server IP has been received yet.
            if (HelperObject.IsNull(_actor))
            {
                Mensagem = "Verifique as configurações!";
                return;
            }
            
            // Only the request is sent here. The answer arrives later through the events
            // subscribed in the constructor.
            _actor.Tell(new PesquisarProdutoRequest(codigoBarras, _configuracaoConsultaPreco.IdEmpresa));
        }

        #endregion
    }
}
