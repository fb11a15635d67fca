/*
 * Turns the panel's current state into lodging records and saves them. For each selected free
 * room, the code fills the panel's single HospedagemDto with guests, rates, dates, meals, status,
 * history and attachment changes, then sends it to the lodging service if it has not yet been
 * persisted. The records that come back are returned so AtualizarPainelEsquerdo can refresh the
 * left panel. Selection changes on room items go through ItemPropertyChanged, which refreshes the
 * selection caption and calls AlterouQuartoSelecionado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Hospedagens.ViewModels;
using Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte;
using Otus.Modulo.Hospedagens.ViewModels.Motivos;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis {
	public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel {

		/// <summary>
		/// Every loop pass overwrites fields of the same HospedagemDto instance. Only when that DTO
		/// is still transient does the method call AdicionarHospedagem and collect the returned
		/// DTO. With no room selected, it returns an empty list.
		/// </summary>
		private async Task<IEnumerable<HospedagemDto>> AtualizarHospedagemDto() {
			var hospedagensCriadas = new List<HospedagemDto>();
			foreach (var quartoDisponivel in QuartosLivres.Where(x => x.IsSelecionado)) {
				HospedagemDto.Hospedes = ClientesViewModel.Itens.Select(x => x.ClienteComanda);
				HospedagemDto.Quarto = quartoDisponivel.Value;
				// Blocks on Result for the room's grouping, whose Id becomes
				// AgrupamentoReferencia.
				var agrup = _service.Canal<IAgrupamentoQuartoModuleService,Task<AgrupamentoQuartoDto>>(x => x.ObterAgrupamentoQuartoEspecifico(quartoDisponivel.Value)).Result;
				HospedagemDto.AgrupamentoReferencia = agrup.Id;
				HospedagemDto.ValoresDiaria = DiariasViewModel.Itens.Select(x => x.PeriodoPreco);
				HospedagemDto.Observacao = Observacao;
				HospedagemDto.PlacaVeiculo = PlacaVeiculo;
				HospedagemDto.DataInicialHospedagem = DataInicialHospedagem;
				HospedagemDto.DataFinalHospedagem = DataFinalHospedagem;
				HospedagemDto.PrevisaoCheckIn = PrevisaoCheckIn;
				HospedagemDto.PrevisaoCheckOut = PrevisaoCheckOut;
				HospedagemDto.SituacaoHospedagem = new SituacaoHospedagemDto() {
					Codigo = SituacaoHospedagem.ItemSelecionado.Codigo,
					Descricao = SituacaoHospedagem.ItemSelecionado.Descricao,
					Cor = SituacaoHospedagem.ItemSelecionado.Cor
					};
				HospedagemDto.TotalPrePagamento = TotalPrePagamento;
				HospedagemDto.Cafe = Cafe;
				HospedagemDto.Almoco = Almoco;
				HospedagemDto.Janta = Janta;
				HospedagemDto.Usuario = DadosSistema.NomeUsuario;
				// Without a reservation id, adults and children are counted from the guest list,
				// so three guests with two adults give Adultos 2 and Criancas 1. Otherwise the
				// counts already on the DTO are kept.
				HospedagemDto.Adultos = HelperIEnumerable.IsEmpty(HospedagemDto.IdReservaHunit)
							                        ? ClientesViewModel.Itens.Count(x => x.ClienteComanda.Adulto)
							                        : HospedagemDto.Adultos;
				HospedagemDto.Criancas = HelperIEnumerable.IsEmpty(HospedagemDto.IdReservaHunit)
							                         ? ClientesViewModel.Itens.Count(x => !x.ClienteComanda.Adulto)
							                         : HospedagemDto.Criancas;
				HospedagemDto.Servico = Servico;
				HospedagemDto.QuantidadeHospedes = QuantidadeHospedes;
				HospedagemDto.MotivoViagem = MotivosViagem.Dto();
				HospedagemDto.MeioTransporte = MeiosTransporte.Dto();

				// The new history is the existing entries plus one entry titled "Incluído" for a
				// transient DTO or "Editado" otherwise. That entry records the earlier status from
				// _situacaoHospedagem and the currently selected status.
				var historicos = new Lista<HistoricoHospedagemDto>();
				historicos.Adicionar(HospedagemDto.HistoricoHospedagem);
				historicos.Adicionar(new HistoricoHospedagemDto {
						DataHora = DateTime.Now,
						Usuario = $"{DadosSistema.NomeUsuario}",
						Titulo = HospedagemDto.IsTransient() ? "Incluído" : "Editado",
						SituacaoAntiga = _situacaoHospedagem,
						NovaSituacaoQuarto = new SituacaoHospedagemDto() {
								Codigo = SituacaoHospedagem.ItemSelecionado.Codigo,
								Descricao = SituacaoHospedagem.ItemSelecionado.Descricao,
								Cor = SituacaoHospedagem.ItemSelecionado.Cor
							},
						IsCheckOut = false
					});
				HospedagemDto.HistoricoHospedagem = historicos.Itens;
				// Writes the attachment and deleted-attachment lists onto the same DTO before it
				// is sent.
				SalvarAnexos();
				HospedagemDto.HistoricoHospedagem = historicos.Itens;
			    if (HospedagemDto.IsTransient()) {
					var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AdicionarHospedagem(HospedagemDto));
					hospedagensCriadas.Add(hospedagemDto);
				}
			}
			return hospedagensCriadas;
		}

		/// <summary>
		/// The map panel is updated with each record. The list panel instead reruns its search and
		/// positions on the Id of the panel's own HospedagemDto rather than the loop item.
		/// </summary>
		public void AtualizarPainelEsquerdo(IEnumerable<HospedagemDto> hospedagens) {
			foreach (var hospedagem in hospedagens) {
				if (_seletorEsquerdo.Painel is PainelEsquerdoMapaQuartos) {
					_seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(hospedagem);
				}
				else {
					_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
					_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().SetarQuartoPosicionado(HospedagemDto.Id);
				}
			}
		}

		/// <summary>
		/// Images are compressed and flagged IsImage, while files carry their content and name.
		/// Deleted items carry only FileName, plus the image flag for deleted images. Images and
		/// files are merged into Anexos, and the two deleted sets into AnexosExluidos.
		/// </summary>
		public void SalvarAnexos() {
			var imagens = (Imagens.Itens.Select(x => new AnexoHospedagemDto {
								  FileName = x.FileName,
								   Image = HelperImage.Compress(x.Imagem),
								  IsImage = true
							  })).ToListEmptyWhenNull();

			var imgExcluidas = (ImagensExcluidas.Itens.Select(x => new AnexoHospedagemDto {
									   FileName = x.FileName,
								   IsImage = true
								   })).ToListEmptyWhenNull();

			var anexos = (Arquivos.Itens.Select(x => new AnexoHospedagemDto {
								  FileName = x.FileName,
								  Arquivo = x.Arquivo,
								  NomeArquivo = x.NomeArquivo
							  })).ToListEmptyWhenNull();

			var anexExcluidos = (ArquivosExcluidos.Itens.Select(x => new AnexoHospedagemDto {
										FileName = x.FileName
									})).ToListEmptyWhenNull();


			HospedagemDto.Anexos = imagens.Union(anexos);
			HospedagemDto.AnexosExluidos = imgExcluidas.Union(anexExcluidos);
		}

		public string TextoItemSelecionado {
			get { return GetProperty(() => TextoItemSelecionado); }
			set { SetProperty(() => TextoItemSelecionado, value); }
		}

		/// <summary>
		/// Three selected rooms give "SELECIONADOS: 3". One selected room gives its Key, and none
		/// gives "NENHUM QUARTO SELECIONADO!".
		/// </summary>
		private void AtualizarTextoSelecionado() {
			var quartos = QuartosLivres.Where(x => x.IsSelecionado).ToList();
			if (quartos.Count > 1)
			{
				TextoItemSelecionado = $"SELECIONADOS: {quartos.Count}";
			}
			else if(quartos.Count == 1)
			{
				TextoItemSelecionado = quartos.First().Key;
			}
			else
			{
				TextoItemSelecionado = "NENHUM QUARTO SELECIONADO!";
			}
		}

		private PeriodoPrecoHospedagemViewModel ObterDiariasViewModel(PeriodoPrecoHospedagemDto precos) {
			return new PeriodoPrecoHospedagemViewModel(precos);
		}

		/// <summary>
		/// Reacts only to IsSelecionado changes. It refreshes the caption first, so it is current
		/// when AlterouQuartoSelecionado runs.
		/// </summary>
		private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if(e.PropertyName == "IsSelecionado") {
				AtualizarTextoSelecionado();
				AlterouQuartoSelecionado();
			}
		}

		/// <summary>
		/// Forwards the call to every guest item in ClientesViewModel.
		/// </summary>
		public void SetarPodeAlterarComanda() {
			ClientesViewModel.Itens.ForEach(x => x.SetarPodeAlterarComanda());
		}
	}
}
