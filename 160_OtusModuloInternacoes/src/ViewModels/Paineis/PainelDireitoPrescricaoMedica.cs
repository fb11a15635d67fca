/*
 * View model for a panel titled "Prescrição médica" that shows one medical prescription of an
 * internação and can append it as a new entry. Callers pass in the internação with
 * PreencherInternacao, set read-only mode with SetarVisualizar, and then call
 * PreencherPrescricaoMedica, which builds the enum option lists and copies the prescription's
 * values into bindable properties. F7Command runs Gravar, which gets the internação through the
 * service and adds a new prescription built from the current selections. It saves the internação,
 * then steps the right selector back and hands the saved result to the left
 * PainelEsquerdoInternacao. FecharCommand skips saving and hands the current internação to the
 * left panel. All state lives in properties read and written through the base class's
 * GetProperty/SetProperty.
 */
using System.Linq;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
	public class PainelDireitoPrescricaoMedica : MelriRa.Infrastructure.Crosscutting.Mvvm.UpdateViewBindableBase, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel
	{
		/// <summary>
		/// Service channel used by Gravar to get and save the internação. The failure path in
		/// Gravar uses DadosSistema.GetService() instead.
		/// </summary>
		private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;

		/// <summary>
		/// Selector holding this panel. Voltar on it leaves the panel after saving or closing.
		/// </summary>
		private readonly MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> _seletorDireito;

		/// <summary>
		/// Selector from which Get retrieves the PainelEsquerdoInternacao so it receives the
		/// updated internação.
		/// </summary>
		private readonly MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> _seletorEsquerdo;

		public PainelDireitoPrescricaoMedica
(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorDireito, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorEsquerdo)
		{
			this._service = service;
			this._seletorDireito = seletorDireito;
			this._seletorEsquerdo = seletorEsquerdo;
			this.Titulo = "Prescrição médica";
			// Saving is an async command whose availability comes from PodeGravar. The command
			// reads it again, so changing Visualizar, Intervalo or PorQuantoTempo can enable or
			// disable it.
			this.F7Command = new DevExpress.Mvvm.AsyncCommand(new System.Func<System.Threading.Tasks.Task>(this.Gravar), new System.Func<bool>(this.PodeGravar), null);
			this.FecharCommand = new DevExpress.Mvvm.DelegateCommand(new System.Action(this.FecharMethod));
		}

		/// <summary>
		/// Saving is allowed only outside view mode and when both counts are positive. For example,
		/// Intervalo 3 and PorQuantoTempo 0 gives false, and Intervalo 1 and PorQuantoTempo 5 with
		/// Visualizar false gives true.
		/// </summary>
		private bool PodeGravar()
		{
			return !this.Visualizar && this.Intervalo > 0 && this.PorQuantoTempo > 0;
		}

		/// <summary>
		/// Appends one prescription to the internação and saves it. Any exception in the sequence
		/// is caught, the prescription list is reloaded from the server, and the error is shown.
		/// </summary>
		private async System.Threading.Tasks.Task Gravar()
		{
			try
			{
				// Every ItemSelecionado is read here, so PreencherPrescricaoMedica must have built
				// all the lists before this runs. DataHora is the local time of the save, and
				// Usuario is the logged-in name, or an empty string through ToStringOrEmpty.
				MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto prescricaoMedica = new MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto { DataHora = System.DateTime.Now, TipoPrescricaoMedica = this.TiposPrescricaoMedica.ItemSelecionado.Value, FrequenciaPrescricaoMedica = this.FrequenciasPrescricaoMedica.ItemSelecionado.Value, Intervalo = this.Intervalo, IntervaloFrequenciaPrescricaoMedica = this.IntervalosFrequenciaPrescricaoMedica.ItemSelecionado.Value, PorQuantoTempo = this.PorQuantoTempo, PorQuantoTempoPrescricaoMedica = this.OpcoesPorQuantoTempoPrescricaoMedica.ItemSelecionado.Value, InicioProcedimento = this.InicioProcedimento, Medicamento = this.Medicamento, Procedimento = this.Procedimento, UnidadeMedicamentoPrescricaoMedica = this.UnidadesMedicamentoPrescricaoMedica.ItemSelecionado.Value, Dose = this.Dose, ViaPrescricaoMedica = this.ViasPrescricaoMedica.ItemSelecionado.Value, Fluido = this.Fluido, EquipoPrescricaoMedica = this.EquiposPrescricaoMedica.ItemSelecionado.Value, UnidadeFluidoterapiaPrescricaoMedica = this.UnidadesFluidoterapiaPrescricaoMedica.ItemSelecionado.Value, Velocidade = this.Velocidade, VelocidadeFluidoterapiaPrescricaoMedica = this.VelocidadesFluidoterapiaPrescricaoMedica.ItemSelecionado.Value, Suplemento = this.Suplemento, Usuario = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.ToStringOrEmpty(Otus.Infraestrutura.Models.DadosSistema.NomeUsuario) };
				System.Collections.Generic.List<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto> prescricoesMedicas = new System.Collections.Generic.List<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto>();
				// Internacao is replaced by the DTO that AtualizarDtoAsync returns before anything
				// is appended. The new prescription is then added to that returned list, not to
				// the one the panel was opened with.
				this.Internacao = await this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IInternacaoModuleService, System.Threading.Tasks.Task<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto>>(service => ((MelriRa.Distributed.Wcf.Main.Contracts.IReferenciaAtualizarService<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto>)service).AtualizarDtoAsync(this.Internacao));
				prescricoesMedicas.AddRange(this.Internacao.PrescricoesMedicas);
				prescricoesMedicas.Add(prescricaoMedica);
				this.Internacao.PrescricoesMedicas = prescricoesMedicas;
				// The saved DTO is kept in a local variable and passed to the left panel.
				// this.Internacao still holds the pre-save object with the appended list.
				MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto internacao = await this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IInternacaoModuleService, System.Threading.Tasks.Task<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto>>(service => ((MelriRa.Distributed.Wcf.Main.Contracts.IAtualizar<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto>)service).AtualizarAsync(this.Internacao));
				// Here the panel is left before the left panel is refreshed. FecharMethod does
				// these two steps in the reverse order.
				this._seletorDireito.Voltar();
				this._seletorEsquerdo.Get<Otus.Modulo.Internacoes.ViewModels.Paineis.PainelEsquerdoInternacao>().AtualizarInternacao(internacao);
			}
			catch (System.Exception exception)
			{
				// If the save or any earlier step fails, the prescriptions for this internação's
				// Id are fetched synchronously through a fresh service, which drops a locally
				// appended entry that was not saved. This call needs Internacao to be non-null.
				System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto> prescricoesMedicas = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IInternacaoModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto>>(service => service.ObterPrescricoesMedicasPorInternacoesId(((MelriRa.Application.Main.Dto.EntityBaseDto)this.Internacao).Id));
				this.Internacao.PrescricoesMedicas = prescricoesMedicas;
				// The error is shown only after the list is restored. Control stays on this panel
				// because Voltar is not reached.
				MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(exception, "", false, false);
			}
		}

		/// <summary>
		/// Close without saving: the left panel receives Internacao as it stands, which may be the
		/// object Gravar reloaded before a failure, and then the right selector goes back.
		/// </summary>
		public void FecharMethod()
		{
			this._seletorEsquerdo.Get<Otus.Modulo.Internacoes.ViewModels.Paineis.PainelEsquerdoInternacao>().AtualizarInternacao(this.Internacao);
			this._seletorDireito.Voltar();
		}

		/// <summary>
		/// Must run before PreencherPrescricaoMedica, which reads Internacao.Pesagens.
		/// </summary>
		public void PreencherInternacao(MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto internacaoDto)
		{
			this.Internacao = internacaoDto;
		}

		/// <summary>
		/// True puts the panel in view mode. PodeGravar then returns false, so F7Command cannot
		/// save.
		/// </summary>
		public void SetarVisualizar(bool visualizar)
		{
			this.Visualizar = visualizar;
		}

		/// <summary>
		/// Each enum-backed field follows the same pattern: a new Lista is filled with every
		/// name/value pair of the enum, then positioned on the entry whose integer value equals the
		/// prescription's field. The lists are rebuilt on every call, so earlier selections are
		/// discarded.
		/// </summary>
		public void PreencherPrescricaoMedica(MelriRa.Application.Main.Dto.Auxiliares.Internacoes.PrescricaoMedicaDto prescricaoMedica)
		{
			this.TiposPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoPrescricaoMedica>>();
			this.TiposPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.TipoPrescricaoMedica>());
			this.TiposPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.TipoPrescricaoMedica);
			this.FrequenciasPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.FrequenciaPrescricaoMedica>>();
			this.FrequenciasPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.FrequenciaPrescricaoMedica>());
			this.FrequenciasPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.FrequenciaPrescricaoMedica);
			// A zero interval becomes 1 so a new, blank prescription passes PodeGravar. For
			// example, 0 becomes 1 and 4 stays 4.
			this.Intervalo = prescricaoMedica.Intervalo == 0 ? 1 : prescricaoMedica.Intervalo;
			this.IntervalosFrequenciaPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.IntervaloFrequenciaPrescricaoMedica>>();
			this.IntervalosFrequenciaPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.IntervaloFrequenciaPrescricaoMedica>());
			this.IntervalosFrequenciaPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.IntervaloFrequenciaPrescricaoMedica);
			// Same zero-to-1 default as Intervalo, for the same reason.
			this.PorQuantoTempo = prescricaoMedica.PorQuantoTempo == 0 ? 1 : prescricaoMedica.PorQuantoTempo;
			this.OpcoesPorQuantoTempoPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.PorQuantoTempoPrescricaoMedica>>();
			this.OpcoesPorQuantoTempoPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.PorQuantoTempoPrescricaoMedica>());
			this.OpcoesPorQuantoTempoPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.PorQuantoTempoPrescricaoMedica);
			this.InicioProcedimento = prescricaoMedica.InicioProcedimento;
			this.Medicamento = prescricaoMedica.Medicamento;
			this.Procedimento = prescricaoMedica.Procedimento;
			this.UnidadesMedicamentoPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeMedicamentoPrescricaoMedica>>();
			this.UnidadesMedicamentoPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.UnidadeMedicamentoPrescricaoMedica>());
			this.UnidadesMedicamentoPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.UnidadeMedicamentoPrescricaoMedica);
			this.Dose = prescricaoMedica.Dose;
			this.ViasPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.ViaPrescricaoMedica>>();
			this.ViasPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.ViaPrescricaoMedica>());
			this.ViasPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.ViaPrescricaoMedica);
			this.Fluido = prescricaoMedica.Fluido;
			this.EquiposPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.EquipoPrescricaoMedica>>();
			this.EquiposPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.EquipoPrescricaoMedica>());
			this.EquiposPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.EquipoPrescricaoMedica);
			this.UnidadesFluidoterapiaPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeFluidoterapiaPrescricaoMedica>>();
			this.UnidadesFluidoterapiaPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.UnidadeFluidoterapiaPrescricaoMedica>());
			this.UnidadesFluidoterapiaPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.UnidadeFluidoterapiaPrescricaoMedica);
			this.Velocidade = prescricaoMedica.Velocidade;
			this.VelocidadesFluidoterapiaPrescricaoMedica = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.VelocidadeFluidoterapiaPrescricaoMedica>>();
			this.VelocidadesFluidoterapiaPrescricaoMedica.Adicionar(MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.VelocidadeFluidoterapiaPrescricaoMedica>());
			this.VelocidadesFluidoterapiaPrescricaoMedica.Posicionar(x => (int)x.Value == (int)prescricaoMedica.VelocidadeFluidoterapiaPrescricaoMedica);
			this.Suplemento = prescricaoMedica.Suplemento;
			// Weight comes from the last entry in Pesagens. With no weighings LastOrDefault
			// returns null, so Peso falls back to zero. Peso and DataPesagem are shown only and
			// are not copied into the saved prescription.
			this.Peso = this.Internacao.Pesagens.LastOrDefault()?.Peso ?? decimal.Zero;
			// With no weighings the date falls back to the current local time, so it does not stay
			// at DateTime's default.
			this.DataPesagem = this.Internacao.Pesagens.LastOrDefault()?.DataPesagem ?? System.DateTime.Now;
		}

		/// <summary>
		/// Internação being edited. It is set by PreencherInternacao, replaced during Gravar, and
		/// passed to the left panel on close.
		/// </summary>
		public MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto Internacao
		{
			get
			{
				return (MelriRa.Application.Main.Dto.Auxiliares.Internacoes.InternacaoDto)this.GetProperty(() => this.Internacao);
			}

			set
			{
				this.SetProperty(() => this.Internacao, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoPrescricaoMedica>> TiposPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoPrescricaoMedica>>)this.GetProperty(() => this.TiposPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.TiposPrescricaoMedica, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.FrequenciaPrescricaoMedica>> FrequenciasPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.FrequenciaPrescricaoMedica>>)this.GetProperty(() => this.FrequenciasPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.FrequenciasPrescricaoMedica, value);
			}
		}

		/// <summary>
		/// Interval count checked by PodeGravar. It must be above zero to save, and its unit comes
		/// from IntervalosFrequenciaPrescricaoMedica.
		/// </summary>
		public int Intervalo
		{
			get
			{
				return (int)this.GetProperty(() => this.Intervalo);
			}

			set
			{
				this.SetProperty(() => this.Intervalo, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.IntervaloFrequenciaPrescricaoMedica>> IntervalosFrequenciaPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.IntervaloFrequenciaPrescricaoMedica>>)this.GetProperty(() => this.IntervalosFrequenciaPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.IntervalosFrequenciaPrescricaoMedica, value);
			}
		}

		/// <summary>
		/// Duration count checked by PodeGravar. It must be above zero to save, and its unit comes
		/// from OpcoesPorQuantoTempoPrescricaoMedica.
		/// </summary>
		public int PorQuantoTempo
		{
			get
			{
				return (int)this.GetProperty(() => this.PorQuantoTempo);
			}

			set
			{
				this.SetProperty(() => this.PorQuantoTempo, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.PorQuantoTempoPrescricaoMedica>> OpcoesPorQuantoTempoPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.PorQuantoTempoPrescricaoMedica>>)this.GetProperty(() => this.OpcoesPorQuantoTempoPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.OpcoesPorQuantoTempoPrescricaoMedica, value);
			}
		}

		public System.DateTime InicioProcedimento
		{
			get
			{
				return (System.DateTime)this.GetProperty(() => this.InicioProcedimento);
			}

			set
			{
				this.SetProperty(() => this.InicioProcedimento, value);
			}
		}

		public string Medicamento
		{
			get
			{
				return (string)this.GetProperty(() => this.Medicamento);
			}

			set
			{
				this.SetProperty(() => this.Medicamento, value);
			}
		}

		public string Procedimento
		{
			get
			{
				return (string)this.GetProperty(() => this.Procedimento);
			}

			set
			{
				this.SetProperty(() => this.Procedimento, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeMedicamentoPrescricaoMedica>> UnidadesMedicamentoPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeMedicamentoPrescricaoMedica>>)this.GetProperty(() => this.UnidadesMedicamentoPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.UnidadesMedicamentoPrescricaoMedica, value);
			}
		}

		public decimal Dose
		{
			get
			{
				return (decimal)this.GetProperty(() => this.Dose);
			}

			set
			{
				this.SetProperty(() => this.Dose, value);
			}
		}

		/// <summary>
		/// Set once in the constructor to the panel's fixed title.
		/// </summary>
		public string Titulo
		{
			get
			{
				return (string)this.GetProperty(() => this.Titulo);
			}

			set
			{
				this.SetProperty(() => this.Titulo, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.ViaPrescricaoMedica>> ViasPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.ViaPrescricaoMedica>>)this.GetProperty(() => this.ViasPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.ViasPrescricaoMedica, value);
			}
		}

		public string Fluido
		{
			get
			{
				return (string)this.GetProperty(() => this.Fluido);
			}

			set
			{
				this.SetProperty(() => this.Fluido, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.EquipoPrescricaoMedica>> EquiposPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.EquipoPrescricaoMedica>>)this.GetProperty(() => this.EquiposPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.EquiposPrescricaoMedica, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeFluidoterapiaPrescricaoMedica>> UnidadesFluidoterapiaPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.UnidadeFluidoterapiaPrescricaoMedica>>)this.GetProperty(() => this.UnidadesFluidoterapiaPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.UnidadesFluidoterapiaPrescricaoMedica, value);
			}
		}

		public decimal Velocidade
		{
			get
			{
				return (decimal)this.GetProperty(() => this.Velocidade);
			}

			set
			{
				this.SetProperty(() => this.Velocidade, value);
			}
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.VelocidadeFluidoterapiaPrescricaoMedica>> VelocidadesFluidoterapiaPrescricaoMedica
		{
			get
			{
				return (MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<System.Collections.Generic.KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.VelocidadeFluidoterapiaPrescricaoMedica>>)this.GetProperty(() => this.VelocidadesFluidoterapiaPrescricaoMedica);
			}

			set
			{
				this.SetProperty(() => this.VelocidadesFluidoterapiaPrescricaoMedica, value);
			}
		}

		public string Suplemento
		{
			get
			{
				return (string)this.GetProperty(() => this.Suplemento);
			}

			set
			{
				this.SetProperty(() => this.Suplemento, value);
			}
		}

		/// <summary>
		/// Latest recorded weight of the internação, filled by PreencherPrescricaoMedica.
		/// </summary>
		public decimal Peso
		{
			get
			{
				return (decimal)this.GetProperty(() => this.Peso);
			}

			set
			{
				this.SetProperty(() => this.Peso, value);
			}
		}

		public System.DateTime DataPesagem
		{
			get
			{
				return (System.DateTime)this.GetProperty(() => this.DataPesagem);
			}

			set
			{
				this.SetProperty(() => this.DataPesagem, value);
			}
		}

		/// <summary>
		/// View-mode flag set through SetarVisualizar. When true, PodeGravar blocks saving.
		/// </summary>
		public bool Visualizar
		{
			get
			{
				return (bool)this.GetProperty(() => this.Visualizar);
			}

			set
			{
				this.SetProperty(() => this.Visualizar, value);
			}
		}

		public void Load()
		{
		}

		public void UnLoad()
		{
		}

		/// <summary>
		/// Leaving this panel is always permitted, with no check for unsaved edits.
		/// </summary>
		public bool PodeVoltar()
		{
			return true;
		}

		/// <summary>
		/// Save command created in the constructor around Gravar and PodeGravar.
		/// </summary>
		public System.Windows.Input.ICommand F7Command { get; set; }

		/// <summary>
		/// Close command created in the constructor around FecharMethod.
		/// </summary>
		public System.Windows.Input.ICommand FecharCommand { get; set; }
	}
}
