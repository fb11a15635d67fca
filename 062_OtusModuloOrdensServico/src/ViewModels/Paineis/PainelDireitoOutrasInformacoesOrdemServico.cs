/*
 * View model for a right-hand panel that shows a service-order movement's objects and animals and
 * saves it on F7. Preencher loads the movement and refills both lists. Gravar, bound to F7Command,
 * sends the movement through the service channel and waits for the reply. It then copies the
 * returned version, refreshes the left order panel, focuses the right order panel and navigates
 * back.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis {
	public class PainelDireitoOutrasInformacoesOrdemServico : UpdateViewBindableBase, IPainel {
		private readonly Seletor<IPainel> _seletorDireito;
		private readonly Seletor<IPainel> _seletorEsquerdo;

		public Lista<MovimentacaoObjetoDto> Objetos { get; set; } = new Lista<MovimentacaoObjetoDto>();
		public Lista<MovimentacaoAnimalDto> Animais { get; set; } = new Lista<MovimentacaoAnimalDto>();

		public PainelDireitoOutrasInformacoesOrdemServico(Seletor<IPainel> seletorDireito,
			Seletor<IPainel> seletorEsquerdo) {
			_seletorDireito = seletorDireito;
			_seletorEsquerdo = seletorEsquerdo;
			// The command can always run; Gravar itself returns without doing anything when
			// Movimentacao.Dav is false.
			F7Command = new DelegateCommand(Gravar, () => true);
		}

		private void Gravar() {
			if (!Movimentacao.Dav) {
				return;
			}
			// Reading Result blocks the calling thread until the update finishes. Only Versao is
			// taken from the reply; the rest of Movimentacao stays the local object.
			var movimentacaoDto = DadosSistema.GetService()
				.Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<MovimentacaoDto>>(x => x.AtualizarAsync(Movimentacao))
				.Result;
			Movimentacao.Versao = movimentacaoDto.Versao;
			Movimentacao.CalculadoPeloSistema = true;
			// The same instance was changed in place, so bindings are notified explicitly.
			RaisePropertyChanged(() => Movimentacao);
			_seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
			_seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoAdicionarDavOs(true);
			_seletorDireito.Voltar();
		}

		public bool IsPet => DadosSistema.IsPet;
		public ICommand F7Command { get; }

		public void Preencher(MovimentacaoDto movimentacaoDto) {
			Movimentacao = movimentacaoDto;

			// Clearing first keeps repeated Preencher calls from piling up items.
			Objetos.Limpar();
			Objetos.Adicionar(Movimentacao.Objetos);
			// A list is shown only with more than one entry: one object gives false.
			MostrarObjeto = Objetos.Numero > 1;

			Animais.Limpar();
			Animais.Adicionar(Movimentacao.Animais);
			MostrarAnimal = Animais.Numero > 1;
		}

		#region Propriedades

		public MovimentacaoDto Movimentacao {
			get { return GetProperty(() => Movimentacao); }
			set { SetProperty(() => Movimentacao, value); }
		}

		public bool MostrarObjeto {
			get { return GetProperty(() => MostrarObjeto); }
			set { SetProperty(() => MostrarObjeto, value); }
		}

		public bool MostrarAnimal {
			get { return GetProperty(() => MostrarAnimal); }
			set { SetProperty(() => MostrarAnimal, value); }
		}

		public string TituloToText => DadosSistema.IsPet ? $"Atendimento DAV-OS" : $"Diagnóstico DAV-OS";

		#endregion

		#region IPainel

		/// <summary>
		/// Goes back without saving.
		/// </summary>
		public void FecharMethod() {
			_seletorDireito.Voltar();
		}

		public void Load() {
		}

		public void UnLoad() {
		}

		public bool PodeVoltar() {
			return true;
		}

		#endregion
	}
}
