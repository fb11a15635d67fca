/*
 * Lets the user pick entries from a supplied key/value list into a second list, then writes that
 * second list's keys to the concentrador device or wipes every identifier stored there. Frentistas
 * is the source and FrentistasConcentrador the list that gets sent, and the commands wired in the
 * constructor move entries between them. Both device operations first call InstanciarConcentrador.
 * It builds the device connection once from ConfiguracaoPosto and caches it in _concentrador until
 * Dispose. Device errors are caught and shown to the user rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class FrentistaViewModel : ViewModelValidationBase, IViewModelBase
	{
		private readonly ConfiguracaoPosto _configuracaoPosto;
		/// <summary>
		/// Built lazily by InstanciarConcentrador and reused by every later write or wipe; it stays
		/// null until a build succeeds.
		/// </summary>
		private IConcentradorFactory _concentrador;

		public FrentistaViewModel(ConfiguracaoPosto configuracaoPosto, IEnumerable<KeyValuePair<string, string>> frentistas)
		{
			_configuracaoPosto = configuracaoPosto;
			Frentistas = new Lista<KeyValuePair<string, string>>();
			// With a null argument Frentistas stays empty and no entry is preselected.
			if (HelperObject.IsNotNull(frentistas))
			{
				Frentistas.Adicionar(frentistas);
				Frentistas.PosicionarNoPrimeiro();
			}
			FrentistasConcentrador = new Lista<KeyValuePair<string, string>>();
			// Adding one entry is allowed only while Frentistas has a selection, and writing only
			// while the target list is non-empty (PodeGravarFrentistasNoConcentrador).
			AdicionarFrentistaCommand = new DelegateCommand(AdicionarFrentista, Frentistas.PossuiItemSelecionado);
			AdicionarTodosFrentistasCommand = new DelegateCommand(AdicionarTodosFrentistas);
			ExcluirFrentistaCommand = new DelegateCommand(ExcluirFrentista);
			ApagarFrentistasDoConcentradorCommand = new DelegateCommand(ApagarFrentistasDoConcentrador, true);
			GravarFrentistasNoConcentradorCommand = new DelegateCommand(GravarFrentistasNoConcentrador, PodeGravarFrentistasNoConcentrador);
		}

		/// <summary>
		/// Replaces the target list with every source entry instead of merging, so earlier picks
		/// and removals are discarded.
		/// </summary>
		private void AdicionarTodosFrentistas()
		{
			FrentistasConcentrador.Limpar();
			FrentistasConcentrador.Adicionar(Frentistas.Itens);
			RaisePropertyChanged(() => FrentistasConcentrador);
		}

		private bool PodeGravarFrentistasNoConcentrador()
		{
			return FrentistasConcentrador.Itens.Count > 0;
		}

		/// <summary>
		/// Only the keys of the target list are sent. The returned count picks the message: 0
		/// reports that nothing was stored, 1 uses the singular wording, and 3 gives "Foram
		/// efetuados 3 cadastros".
		/// </summary>
		private void GravarFrentistasNoConcentrador()
		{
			try
			{
				InstanciarConcentrador();
				var cadastrados = _concentrador.CadastrarFrentistas(FrentistasConcentrador.Itens.Select(x => x.Key).ToList());
				if (cadastrados == 0)
				{
					DialogoFactory.MostrarDialogoConfirma("Nenhum cadastro foi efetuado, verifique a conexão com o concentrador" );
				}
				else
				{
					string mensagem = cadastrados == 1
						? string.Format("Foi efetuado {0} cadastro", cadastrados)
						: string.Format("Foram efetuados {0} cadastros", cadastrados);
					DialogoFactory.MostrarDialogoConfirma(mensagem);
				}
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		/// <summary>
		/// Asks for Yes/No confirmation first; any other answer leaves both the device and the list
		/// untouched.
		/// </summary>
		private void ApagarFrentistasDoConcentrador()
		{
			if (DialogoFactory.MostrarDialogoSimNao("Deseja excluir todos os frentistas do concentrador?") == MessageBoxResult.Yes)
			{
				RemoverIdentificadores();
			}
		}

		private void ExcluirFrentista()
		{
			FrentistasConcentrador.Remover(FrentistasConcentrador.ItemSelecionado);
			RaisePropertyChanged(() => FrentistasConcentrador);
		}

		/// <summary>
		/// Duplicates are judged by key alone: an entry whose key is already in the target list is
		/// skipped, even if its value differs.
		/// </summary>
		private void AdicionarFrentista()
		{
			if (FrentistasConcentrador.Existe(x => x.Key == Frentistas.ItemSelecionado.Key)) return;
			FrentistasConcentrador.Adicionar(new KeyValuePair<string, string>(Frentistas.ItemSelecionado.Key, Frentistas.ItemSelecionado.Value));
		}

		/// <summary>
		/// The local list is cleared only after the device call returns, so it is not emptied when
		/// the device wipe throws.
		/// </summary>
		private void RemoverIdentificadores()
		{
			try
			{
				InstanciarConcentrador();
				_concentrador.RemoverIdentificadores();
				FrentistasConcentrador.Limpar();
				RaisePropertyChanged(() => FrentistasConcentrador);
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		public Lista<KeyValuePair<string, string>> Frentistas { get; protected set; }
		public Lista<KeyValuePair<string, string>> FrentistasConcentrador { get; protected set; }

		public void ProjectedAsListaViewModel() {}
		public void ProjectedAsViewModel() { }

		/// <summary>
		/// Always valid; this view model has no input rules to check.
		/// </summary>
		public override bool Valido { get { return true; } }

		/// <summary>
		/// Maps the runtime type of TipoComunicacao to connection settings. XmlTcpIp gives one
		/// entry with Ip and Porta, and XmlSerial one with its Porta. XmlUsb and
		/// XmlConfiguracaoNaoNecessaria each give one fixed entry. XmlFcm gives one master entry
		/// per slave carrying its pump count, and XmlIDcode one entry per slave with an empty pump
		/// list. For example, an XmlFcm with two slaves yields two settings. If no type matches,
		/// the list passed on is empty.
		/// </summary>
		private void InstanciarConcentrador()
		{
		    if (HelperObject.IsNotNull(_concentrador)) return;
			var configuracoes = new List<IConcentradorConfiguracao>();
            if (_configuracaoPosto.TipoComunicacao is XmlTcpIp)
            {
                configuracoes.Add(new ConcentradorConfiguracaoIp(_configuracaoPosto.TipoComunicacao.To<XmlTcpIp>().Ip, _configuracaoPosto.TipoComunicacao.To<XmlTcpIp>().Porta));                                                  
            }
		    if (_configuracaoPosto.TipoComunicacao is XmlSerial)
		    {
		        configuracoes.Add(new ConcentradorConfiguracaoCom(_configuracaoPosto.TipoComunicacao.To<XmlSerial>().Porta));
		    }
		    if (_configuracaoPosto.TipoComunicacao is XmlUsb)
		    {
		        configuracoes.Add(new ConcentradorConfiguracaoUsb());
		    }
		    if (_configuracaoPosto.TipoComunicacao is XmlFcm)
		    {
		        var slaves = _configuracaoPosto.TipoComunicacao.To<XmlFcm>().Slaves;
		        configuracoes.AddRange(slaves.Select(slave => new ConcentradorConfiguracaoMaster((byte) slave.NumeroSlave, slave.ModoOperacao, slave.Bombas.Count)));
		    }
		    if (_configuracaoPosto.TipoComunicacao is XmlIDcode)
		    {
		        var slaves = _configuracaoPosto.TipoComunicacao.To<XmlIDcode>().Slaves;
		        configuracoes.AddRange(slaves.Select(slave => new ConcentradorConfiguracaoMab((byte) slave.NumeroSlave, slave.ModoOperacao, new List<IBomba>())));
		    }
		    if (_configuracaoPosto.TipoComunicacao is XmlConfiguracaoNaoNecessaria)
		    {
		        configuracoes.Add(new ConcentradorConfiguracaoNaoNecessaria());
		    }
		    try
		    {
		        IConcentradorComunicacao comunicacao = new ConcentradorComunicacao(configuracoes);

		        // An unlisted MarcaConcentrador throws, and the catch below shows it;
		        // _concentrador then stays null, so the next call attempts the build again.
		        switch (_configuracaoPosto.MarcaConcentrador)
		        {
		            case MarcaConcentrador.CompanyTec:
		                _concentrador = new ConcentradorFactory<CompanyTec>(comunicacao);
		                break;
		            case MarcaConcentrador.VwTech:
		                _concentrador = new ConcentradorFactory<VWTech>(comunicacao);
		                break;
		            case MarcaConcentrador.Galvolio:
		                _concentrador = new ConcentradorFactory<Galvolio>(comunicacao);
		                break;
		            case MarcaConcentrador.Hiro:
		                _concentrador = new ConcentradorFactory<Hiro>(comunicacao);
		                break;
		            case MarcaConcentrador.VlTech:
		                _concentrador = new ConcentradorFactory<VLTech>(comunicacao);
		                break;
		            default:
		                throw new ArgumentOutOfRangeException();
		        }
		    }
		    catch (Exception ex)
		    {
		        HelperException.ShowLastException(ex);
		    }
		}

		public ICommand AdicionarFrentistaCommand { get; set; }
		public ICommand AdicionarTodosFrentistasCommand { get; set; }
		public ICommand ExcluirFrentistaCommand { get; set; }
		public ICommand ApagarFrentistasDoConcentradorCommand { get; set; }
		public ICommand GravarFrentistasNoConcentradorCommand { get; set; }
        
        /// <summary>
        /// The device connection is disposed only if it was ever built.
        /// </summary>
        public override void Dispose()
        {
            _concentrador?.Dispose();
            Frentistas.Dispose();
            FrentistasConcentrador.Dispose();
            base.Dispose();
        }
    }
}
