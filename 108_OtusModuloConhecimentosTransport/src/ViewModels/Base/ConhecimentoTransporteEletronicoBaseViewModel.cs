/*
 * Abstract view model for editing a transport document DTO. It moves data both ways between the
 * DTO and bindable properties. ProjectedAsViewModel fills the selection lists from the DTO,
 * subscribes to their selection changes and assigns the fiscal operation. AtualizarDto copies the
 * selections and fields back before handing over to the base class. Picking the payer type can
 * build a nested PessoaDetalheViewModel, whose "Pessoa" changes write the matching party into the
 * DTO and may apply a default CFOP. Public events tell listeners about each kind of change, and
 * Dispose releases the lists, the nested view model and the subscriptions.
 */
using MelriRa.Application.Main.Dto.Cadastros.Produtos;
using System;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Windows;

    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.PessoaViewModel;
    using Otus.Modulo.ConhecimentosTransporteEletronico.Interfaces;

    using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.CaixasMesa;
    using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
 
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Enum;

    using DevExpress.Xpf.Editors.Internal;
    using System.ServiceModel;

    public abstract class ConhecimentoTransporteEletronicoBaseViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>, IConhecimentoTransporteEletronicoViewModel
    {
        /// <summary>
        /// Selection-change subscriptions for Tomadores, Tipos and TiposServico. They are created
        /// in ProjectedAsViewModel and released in Dispose.
        /// </summary>
        private IDisposable _disposableTomadores;
        private IDisposable _disposableTipos;
        private IDisposable _disposableTipoServico;

        public event EventHandler AlterouTomador;

        public event EventHandler AlterouTipoCTe;

        public event EventHandler AlterouTipoServico;

        /// <summary>
        /// Raised for every PropertyChanged of this view model, including those caused by the
        /// setters during projection.
        /// </summary>
        public event EventHandler AlterouPropriedade;

        public event EventHandler AlterouCfop;

        public event EventHandler InformouTomador;
        
        protected ConhecimentoTransporteEletronicoBaseViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
            // Subscribing in the constructor makes AlterouPropriedade fire for every property set
            // from here on, ProjectedAsViewModel included.
            this.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.AlterouPropriedade?.Invoke(this, EventArgs.Empty);
        }

        public long Numero
        {
            get { return this.GetProperty(() => this.Numero); }
            set { this.SetProperty(() => this.Numero, value); }
        }

        /// <summary>
        /// AllowEmptyStrings is false, so the empty string that the OperacaoFiscal setter stores
        /// for a null-object operation fails this rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP' é obrigatório.")]
        public string Cfop
        {
            get { return this.GetProperty(() => this.Cfop); }
            set { this.SetProperty(() => this.Cfop, value); }
        }

        public OperacaoFiscalDto OperacaoFiscal
        {
            get { return this.GetProperty(() => this.OperacaoFiscal); }
            set
            {
                // The callback keeps Cfop, the DTO and listeners in step. Cfop and
                // Dto.OperacaoFiscal are updated before AlterouCfop fires, so handlers read the
                // new values. The value is tested with Is<OperacaoFiscalDtoNull>, so the DTO must
                // hold a null-object operation rather than null.
                this.SetProperty(() => this.OperacaoFiscal, value, () =>
                {
                    this.Cfop = this.OperacaoFiscal.Is<OperacaoFiscalDtoNull>() ? string.Empty : OperacaoFiscal.Cfop.Codigo.ToString();
                    this.Dto.OperacaoFiscal = this.OperacaoFiscal;
                    this.OnCfopAlteradoEvent();
                });
            }
        }

        public ISelecaoCommandParameter CFOPCommandParameter
        {
            get
            {
                // A new parameter object is built on every get. Its callback assigns
                // OperacaoFiscal first, which updates Cfop and raises AlterouCfop, and only then
                // sets NaturezaOperacao from the CFOP description through CopiarTexto(60).
                return new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView",
                    operacaoFiscal =>
                        {
                            this.OperacaoFiscal = operacaoFiscal;
                            this.NaturezaOperacao = operacaoFiscal.Cfop.Descricao.CopiarTexto(60);
                        }, true);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Natureza da operação' é obrigatório.")]
        public string NaturezaOperacao
        {
            get { return this.GetProperty(() => this.NaturezaOperacao); }
            set { this.SetProperty(() => this.NaturezaOperacao, value); }
        }

        public DateTime DataHoraEmissao
        {
            get { return this.GetProperty(() => this.DataHoraEmissao); }
            set { this.SetProperty(() => this.DataHoraEmissao, value); }
        }

        /// <summary>
        /// Rebuilt in ProjectedAsViewModel. AtualizarDto reads its ItemSelecionado, so projection
        /// has to run before the DTO is updated.
        /// </summary>
        public Lista<SequenciaMovimentacaoDto> SequenciasMovimentacao { get; set; }

        public PessoaDetalheViewModel TomadorViewModel
        {
            get { return this.GetProperty(() => this.TomadorViewModel); }
            set { this.SetProperty(() => this.TomadorViewModel, value); }
        }

        public Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>> TiposServico { get; set; }

        public Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoCte>> Tipos { get; set; }

        public Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador>> Tomadores { get; set; }

        /// <summary>
        /// True only when the payer type is Outros. AlterouTipoTomador sets it together with
        /// TomadorViewModel.
        /// </summary>
        public bool MostrarTomador
        {
            get { return this.GetProperty(() => this.MostrarTomador); }
            set { this.SetProperty(() => this.MostrarTomador, value); }
        }

        /// <summary>
        /// ProjectedAsViewModel toggles this flag instead of setting it to true, so each request
        /// changes its value and raises a notification.
        /// </summary>
        public bool FocoOperacaoFiscal
        {
            get { return this.GetProperty(() => this.FocoOperacaoFiscal); }
            set { this.SetProperty(() => this.FocoOperacaoFiscal, value); }
        }

        public override void ProjectedAsViewModel()
        {
            this.Numero = this.Dto.Numero;

            this.SequenciasMovimentacao = new Lista<SequenciaMovimentacaoDto>();
            this.SequenciasMovimentacao.Adicionar(this.Dto.OpcoesSequenciaMovimentacao);
            // Selects the sequence whose Id equals Dto.Sequencia.Id, so Dto.Sequencia must not be
            // null here.
            this.SequenciasMovimentacao.Posicionar(x => x.Id.Equals(Dto.Sequencia.Id));

            this.NaturezaOperacao = this.Dto.NaturezaOperacao;

            this.DataHoraEmissao = this.Dto.DataHoraEmissao;

            this.TiposServico = new Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>>();
            this.TiposServico.Adicionar(this.ObterTiposServico());
            // The subscription is made before positioning, so a selection change caused by
            // Posicionar reaches OnAlterouTipoServico, which also writes the value back to the
            // DTO.
            this._disposableTipoServico = this.TiposServico.WhenAlterouItemSelecionado.Subscribe(x => OnAlterouTipoServico(x.Value));
            // Enum values are compared through int casts. The offered list depends on the
            // subclass. For example, a DTO holding Normal on the
            // ConhecimentoTransporteEletronicoOutrosServicosViewModel subclass finds no match
            // among its three items, so the first item is selected and no AlterouTipoServico event
            // is raised here.
            if (this.TiposServico.Existe(x=>(int)x.Value == (int)this.Dto.TipoServico))
            {
                this.TiposServico.Posicionar(x => (int)x.Value == (int)this.Dto.TipoServico);
                AlterouTipoServico?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                this.TiposServico.PosicionarNoPrimeiro();
            }
            
            this.Tipos = new Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoCte>>();
            // Only TipoCte values whose underlying integer is below 4 are offered. A DTO whose
            // Tipo is outside that range therefore matches no item when positioned below.
            this.Tipos.Adicionar(HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.TipoCte>().Where(x => (int)x.Value < 4));
            this._disposableTipos = this.Tipos.WhenAlterouItemSelecionado.Subscribe(x => OnAlterouTipoCTe(x.Value));
            this.Tipos.Posicionar(x => (int)x.Value == (int)this.Dto.Tipo);

            this.Tomadores = new Lista<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador>>();
            this.Tomadores.Adicionar(HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador>());
            this._disposableTomadores = this.Tomadores.WhenAlterouItemSelecionado.Subscribe(tomador => this.AlterouTipoTomador(tomador.Value));
            // Tomadores is not positioned here. AlterouTipoTomador is called directly with the
            // DTO's value so that MostrarTomador and TomadorViewModel reflect it right away.
            this.AlterouTipoTomador(this.Dto.TipoTomador);

            // Assigning through the property runs the setter callback, so Cfop, the DTO and the
            // AlterouCfop event follow the DTO's operation.
            this.OperacaoFiscal = this.Dto.OperacaoFiscal;

            if (this.OperacaoFiscal.Is<OperacaoFiscalDtoNull>())
            {
                // With no fiscal operation set, the focus flag flips after a 100 ms wait.
                this.DormirAsync(100, o =>
                {
                    this.FocoOperacaoFiscal = !this.FocoOperacaoFiscal;
                });
            }
        }

        /// <summary>
        /// Returns without changes when dto is not a ConhecimentoTransporteEletronicoDto. Otherwise
        /// it copies the screen state into the DTO and then calls the base implementation with it.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimentoTransporteEletronicoDto = dto as ConhecimentoTransporteEletronicoDto;
            if (conhecimentoTransporteEletronicoDto.IsNull()) return;

            // When no payer view model exists (payer type other than Outros), the DTO gets a
            // PessoaDtoNull instead of null.
            conhecimentoTransporteEletronicoDto.Tomador = this.TomadorViewModel?.ObterDto() ?? new PessoaDtoNull();
            // Sequencia, SequenciaReferencia and Serie all come from the same selected sequence,
            // so they stay consistent with each other.
            conhecimentoTransporteEletronicoDto.Sequencia = this.SequenciasMovimentacao.ItemSelecionado;
            conhecimentoTransporteEletronicoDto.SequenciaReferencia = this.SequenciasMovimentacao.ItemSelecionado.Id;
            conhecimentoTransporteEletronicoDto.Serie = this.SequenciasMovimentacao.ItemSelecionado.Serie;
            conhecimentoTransporteEletronicoDto.TipoServico = this.TiposServico.ItemSelecionado.Value;
            conhecimentoTransporteEletronicoDto.Tipo = this.Tipos.ItemSelecionado.Value;
            conhecimentoTransporteEletronicoDto.DataHoraEmissao = this.DataHoraEmissao;
            conhecimentoTransporteEletronicoDto.Numero = this.Numero;

            conhecimentoTransporteEletronicoDto.OperacaoFiscal = this.OperacaoFiscal;
            conhecimentoTransporteEletronicoDto.NaturezaOperacao = this.NaturezaOperacao;
            conhecimentoTransporteEletronicoDto.TipoTomador = this.Tomadores.ItemSelecionado.Value;

            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }

        /// <summary>
        /// Builds the service-type options from the runtime type. The
        /// ConhecimentoTransporteEletronicoOutrosServicosViewModel subclass gets Frete_Peso,
        /// Frete_Valor and Excedente. Every other subclass gets Normal, Subcontratacao, Redespacho,
        /// InteralizacaoEntrega and OrtoFonetico. Each key is the value's RetornarDescricao text.
        /// </summary>
        private IEnumerable<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>> ObterTiposServico()
        {
            var tiposServicosCTe = new List<KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>>();
            
            if (this is Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
                .ConhecimentoTransporteEletronicoOutrosServicosViewModel)
            {
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Frete_Peso.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Frete_Peso));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Frete_Valor.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Frete_Valor));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Excedente.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Excedente));
            }
            else
            {
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Normal.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Normal));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Subcontratacao.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Subcontratacao));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Redespacho.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Redespacho));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.InteralizacaoEntrega.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.InteralizacaoEntrega));
                tiposServicosCTe.Add(new KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe>(
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.OrtoFonetico.RetornarDescricao(), MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.OrtoFonetico));

            }
            return tiposServicosCTe;
        }

        /// <summary>
        /// Writes the new value to the DTO before raising AlterouTipoServico, so handlers see it
        /// there.
        /// </summary>
        private void OnAlterouTipoServico(MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe tipoServico)
        {
            this.Dto.TipoServico = tipoServico;
            AlterouTipoServico?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Overridable reaction to a payer-type selection. For Outros, Criar builds a fresh detail
        /// view model and receives the current one so that it can be detached and disposed. For any
        /// other type the property becomes null.
        /// </summary>
        public virtual void AlterouTipoTomador(MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador tomador)
        {
            this.Dto.TipoTomador = tomador;
            this.MostrarTomador = tomador == MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Outros;
            this.TomadorViewModel = this.MostrarTomador
                ? this.Criar<PessoaDetalheViewModel>(this.Dto.Tomador, this.TomadorViewModel, MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Outros)
                : null;
        }

        /// <summary>
        /// The generic argument only selects the concrete class. PessoaSemValidacaoDetalheViewModel
        /// gets that class, and any other T gets a plain PessoaDetalheViewModel created with a
        /// final argument of true.
        /// </summary>
        public PessoaDetalheViewModel Criar<T>(PessoaDto pessoaDto, PessoaDetalheViewModel pessoaDetalheViewModel,
            MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador tipoTomador)
            where T : PessoaDetalheViewModel
        {
            // The previous instance is unsubscribed before it is disposed, so it can no longer
            // call ViewModelOnPropertyChanged.
            if (pessoaDetalheViewModel.IsNotNull())
            {
                pessoaDetalheViewModel.PropertyChanged -= this.ViewModelOnPropertyChanged;
                pessoaDetalheViewModel.Dispose();
            }

            // The rule rejects any person flagged ConsumidorReservadoSistema and shows the given
            // message.
            var validateParameterPessoa =
                new ValidateParameterPessoa<PessoaDto>(x => !x.ConsumidorReservadoSistema, "Informe uma pessoa diferente do consumidor!",
                    MelriRa.Infrastructure.Crosscutting.Enum.TipoPessoaCadastro.ViewModel, HorizontalAlignment.Center);

            // Callback handed to the detail view model. It only re-raises Valido on this view
            // model.
            Action<PessoaDto> focarValidacao = o => { this.RaisePropertyChanged(() => this.Valido); };

            PessoaDetalheViewModel pessoaViewModel = typeof(T) == typeof(PessoaSemValidacaoDetalheViewModel) ? new PessoaSemValidacaoDetalheViewModel(pessoaDto, focarValidacao, validateParameterPessoa) : new PessoaDetalheViewModel(pessoaDto, focarValidacao, validateParameterPessoa, true);

            // SetarTomador runs before the subscription, and SetarDuplicando before
            // ProjectedAsViewModel. Property changes raised during projection therefore already
            // reach ViewModelOnPropertyChanged.
            pessoaViewModel.SetarTomador(tipoTomador);
            pessoaViewModel.PropertyChanged += this.ViewModelOnPropertyChanged;
            pessoaViewModel.SetarDuplicando(this.Dto.Duplicando);
            pessoaViewModel.ProjectedAsViewModel();
            return pessoaViewModel;
        }

        /// <summary>
        /// Every child property change re-raises Valido. Only a change to "Pessoa" coming from a
        /// PessoaDetalheViewModel updates the DTO.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.RaisePropertyChanged(() => this.Valido);
            if (propertyChangedEventArgs.PropertyName != "Pessoa") return;
            var pessoaDetalheViewModel = sender as PessoaDetalheViewModel;
            if (pessoaDetalheViewModel == null) return;

            // The child's TipoTomador decides which DTO party receives the person. Any value not
            // listed throws NotImplementedException.
            switch (pessoaDetalheViewModel.TipoTomador)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Remetente:
                    this.Dto.Remetente = pessoaDetalheViewModel.Pessoa;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Destinatario:
                    this.Dto.Destinatario = pessoaDetalheViewModel.Pessoa;
                    // A default CFOP is applied only when the recipient is set and the matching
                    // default is configured. The recipient's UfSigla is compared with the
                    // company's: if they differ, the interstate default is used; if they are
                    // equal, the internal one is used. With no match, the current operation stays.
                    if (Dto.Destinatario.IsNot<PessoaDtoNull>() && Dto.CfopPadraoCteOperacaoInterestadual.IsNot<OperacaoFiscalDtoNull>() && Dto.Destinatario.UfSigla != Dto.Empresa.UfSigla)
                    {
                        this.OperacaoFiscal = Dto.CfopPadraoCteOperacaoInterestadual;
                        this.NaturezaOperacao = Dto.NaturezaOperacaoPadraoCteOperacaoInterestadual;
                    }
                    else if (Dto.Destinatario.IsNot<PessoaDtoNull>() && Dto.CfopPadraoCteOperacaoInterna.IsNot<OperacaoFiscalDtoNull>() && Dto.Destinatario.UfSigla == Dto.Empresa.UfSigla)
                    {
                        this.OperacaoFiscal = Dto.CfopPadraoCteOperacaoInterna;
                        this.NaturezaOperacao = Dto.NaturezaOperacaoPadraoCteOperacaoInterna;
                    }

                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Expedidor:
                    this.Dto.Expedidor = pessoaDetalheViewModel.Pessoa;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Recebedor:
                    this.Dto.Recebedor = pessoaDetalheViewModel.Pessoa;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Outros:
                    this.Dto.Tomador = pessoaDetalheViewModel.Pessoa;
                    // A null-object payer skips InformouTomador. The break only leaves the switch,
                    // so AlterouTomador below is still raised.
                    if (this.Dto.Tomador.Is<PessoaDtoNull>()) break;
                    this.OnInformouTomadorEvent();
                    break;
                default:
                    throw new NotImplementedException("Tipo do tomador");
            }

            // Reached for every handled payer type once the DTO has been updated.
            this.OnAlterouTomador();
        }

        protected virtual void OnAlterouTomador()
        {
            this.AlterouTomador?.Invoke(this, EventArgs.Empty);
        }

        protected void OnCfopAlteradoEvent()
        {
            this.AlterouCfop?.Invoke(this, EventArgs.Empty);
        }

        protected void OnInformouTomadorEvent()
        {
            this.InformouTomador?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs lazily, because SelectMany is deferred. A message containing a newline is split on
        /// each of its characters, blank pieces are dropped and each piece is prefixed. For
        /// example, prefix "P" and message "a\r\nb" yield "P: a" and "P: b". A message without a
        /// newline yields one prefixed entry.
        /// </summary>
        public IEnumerable<string> ObterPendencias(PessoaDetalheViewModel pessoaDetalheViewModel, string prefixo)
        {
            return pessoaDetalheViewModel.Pendencies.SelectMany(erro =>
            {
                var pendencias = new List<string>();
                if (erro.Contains(Environment.NewLine))
                {
                    var strings = erro.Split(Environment.NewLine.ToArray()).Where(x => !string.IsNullOrWhiteSpace(x));
                    pendencias.AddRange(strings.Select(x => string.Format("{0}: {1}", prefixo, x)));
                    return pendencias;
                }

                pendencias.Add(string.Format("{0}: {1}", prefixo, erro));
                return pendencias;
            });
        }

        /// <summary>
        /// Overridable. It writes the selected type into the DTO before raising AlterouTipoCTe.
        /// </summary>
        protected virtual void OnAlterouTipoCTe(MelriRa.Infrastructure.Crosscutting.Enum.TipoCte value)
        {
            this.Dto.Tipo = value;
            this.AlterouTipoCTe?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases the lists and the nested payer view model, then the selection subscriptions,
        /// and finally calls the base class. Null checks cover the case where projection never ran.
        /// </summary>
        public override void Dispose()
        {
            this.SequenciasMovimentacao?.Dispose();

            this.TiposServico?.Dispose();

            this.Tipos?.Dispose();

            this.Tomadores?.Dispose();

            this.TomadorViewModel?.Dispose();

            this._disposableTomadores?.Dispose();
            this._disposableTipos?.Dispose();
            this._disposableTipoServico?.Dispose();

            base.Dispose();
        }
    }
}
