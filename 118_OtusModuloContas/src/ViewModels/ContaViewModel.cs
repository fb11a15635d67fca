/*
 * Edits one account (ContaDto): ProjectedAsViewModel copies the DTO into bindable properties, and
 * AtualizarDto writes them back before the base class finishes. The account type lives in a
 * TipoComboBoxViewModel, and its selected entry (cash book or bank) adds its own validity,
 * pendencies and DTO fields. Boleto-tab and bank-data-tab notifications from the type entries pass
 * through AdicionarAbaBoleto to callbacks supplied by the owning form. The same class also serves
 * as a list row, with titles, a form factory and a selection flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Contas.ViewModels.Tipos;
using System.ComponentModel;
using System.Linq;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaViewModel : ViewModelAtivoBase<ContaDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao
    {
        /// <summary>
        /// Both callbacks stay null when the one- or two-argument constructors are used, and they
        /// are invoked with ?. so that case does nothing.
        /// </summary>
        private readonly Action<BancoDto> _adicionarAbaBoleto;
        private readonly Action<bool> _adicionarAbaDadosBanco;

        #region Construtores

        public ContaViewModel() { }

        public ContaViewModel(ContaDto dto)
            : base(dto)
        {
            // The combo receives this instance's AdicionarAbaBoleto method rather than the fields,
            // so callbacks assigned afterwards by the three-argument constructor are still reached
            // when it fires.
            Tipo = new TipoComboBoxViewModel(Dto, AdicionarAbaBoleto);
            // Any change in the type combo is forwarded as a change of Valido, so bound validation
            // state refreshes.
            Tipo.PropertyChanged += TipoOnPropertyChanged;
        }

        public ContaViewModel(ContaDto dto, Action<BancoDto> adicionarAbaBoleto, Action<bool> adicionarAbaDadosBanco) : this(dto)
        {
            _adicionarAbaBoleto = adicionarAbaBoleto;
            _adicionarAbaDadosBanco = adicionarAbaDadosBanco;
        }

        #endregion Construtores

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string CodigoContabil
        {
            get { return GetProperty(() => CodigoContabil); }
            set { SetProperty(() => CodigoContabil, value); }
        }

        public bool PodeAlterarTipo
        {
            // False only for the single hard-coded Id below; every other account reports true.
            get { return Dto.Id != "59382555c154682b4c801afa"; }
        }

        public TipoComboBoxViewModel Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }

        #endregion Propriedades

        #region Métodos

        private void AdicionarAbaBoleto(BancoDto bancoDto)
        {
            _adicionarAbaBoleto?.Invoke(bancoDto);

            // After forwarding the bank, tells the form whether the selected type is a bank entry,
            // so choosing the cash book passes false; the Ativo event is then raised again.
            _adicionarAbaDadosBanco?.Invoke(Tipo.ItemSelecionado.Is<BancoViewModel>());
            OnAtivouEvent(Ativo);
        }

        private void TipoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            CodigoContabil = Dto.CodigoContabil;

            // Projects every type entry, not only the selected one, so switching type keeps each
            // entry's loaded data.
            Tipo.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var contaDto = dto as ContaDto;
            // Any DTO that is not a ContaDto is skipped without writing anything.
            if (contaDto == null) return;

            contaDto.Ativo = Ativo;
            contaDto.Descricao = Descricao;
            contaDto.CodigoContabil = CodigoContabil;

            // Only the selected type writes its fields: the cash book replaces Agencia with
            // AgenciaDtoNull, and the bank entry fills in the agency and the bank.
            Tipo.AtualizarDto(ref contaDto);

            base.AtualizarDto(ref contaDto);
        }

        public string ToTituloLista()
        {
            return "Contas";
        }

        public IFormulario CriarFormulario()
        {
            return new ContaFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Conta";
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Toggles, so calling twice returns the row to its previous state.
            Selecionado = !Selecionado;
        }

        public override string[] Pendencies
        {
            get
            {
                var list = new List<string>();
                list.AddRange(base.Pendencies);
                // Appends the selected type entry's own pendencies after the account's.
                list.AddRange(((Validation)Tipo.ItemSelecionado).Pendencies);
                return list.ToArray();
            }
        }

        public override bool Valido
        {
            get
            {
                // True only when the account's own rules pass, a type combo exists and its
                // selected entry is valid.
                return base.Valid && !Tipo.IsNull() && Tipo.Valido;
            } 
        }

        public override void Dispose()
        {
            // Unhooks the combo handler before disposing the combo, so the combo stops raising
            // Valido on this instance.
            Tipo.PropertyChanged -= TipoOnPropertyChanged;
            Tipo?.Dispose();
            base.Dispose();
        }

        #endregion Métodos
    }
}
