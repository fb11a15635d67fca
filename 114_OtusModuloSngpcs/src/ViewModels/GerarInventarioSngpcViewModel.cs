/*
 * Holds the settings for generating an inventory: an end date and a technical responsible person,
 * with each chosen value copied into the wrapped DTO. Picking a person fills in
 * CpfResponsavelTecnico and the displayed name. Erasing the name resets the person to a
 * PessoaDtoNull. On projection, the date defaults to the last day of the previous month, and the
 * emitter CNPJ is taken from EmpresaLogada.CpfCnpj. CriarFormulario hands the same DTO to the
 * form.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Loading;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarInventarioSngpcViewModel : ViewModelDtoBase<GerarInventarioSngpcDto>, IViewModelPrincipal
    {
        #region Construtores

        public GerarInventarioSngpcViewModel()
        {

        }

        public GerarInventarioSngpcViewModel(GerarInventarioSngpcDto gerarInventarioSngpcDto)
            : base(gerarInventarioSngpcDto)
        {

        }

        #endregion

        #region Data

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set
            {
                // The callback copies the value into Dto.Data, so the DTO always matches the bound
                // date.
                SetProperty(() => Data, value,
                    () =>
                    {
                        Dto.Data = value;
                    });
            }
        }

        #endregion

        #region ResponsavelTecnico

        public PessoaDto ResponsavelTecnico
        {
            get { return GetProperty(() => ResponsavelTecnico); }
            set { SetProperty(() => ResponsavelTecnico, value, AoAlterarResponsavelTecnico); }
        }
        /// <summary>
        /// Runs after every change of ResponsavelTecnico. It copies CpfCnpj into
        /// CpfResponsavelTecnico, which also reaches the DTO, and the display text into
        /// NomeResponsavelTecnico. A cleared selection is a PessoaDtoNull object rather than null.
        /// </summary>
        private void AoAlterarResponsavelTecnico()
        {
            CpfResponsavelTecnico = ResponsavelTecnico.CpfCnpj;
            NomeResponsavelTecnico = ((BaseDto)ResponsavelTecnico).ToText;
        }

        public string NomeResponsavelTecnico
        {
            get { return GetProperty(() => NomeResponsavelTecnico); }
            set { SetProperty(() => NomeResponsavelTecnico, value, RemoverResponsavelTecnicoQuandoNomeApagado); }
        }
        /// <summary>
        /// When the typed name becomes empty, a real person is swapped for PessoaDtoNull. That swap
        /// reruns AoAlterarResponsavelTecnico, which refills the CPF and name from the null object.
        /// The IsNot check skips the swap once the person is already the null object, so the two
        /// callbacks don't keep setting each other.
        /// </summary>
        private void RemoverResponsavelTecnicoQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomeResponsavelTecnico) && HelperObject.IsNot<PessoaDtoNull>(ResponsavelTecnico))
            {
                ResponsavelTecnico = new PessoaDtoNull();
            }
        }

        public ICommand PesquisarResponsavelTecnicoCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarResponsavelTecnico); }
        }
        /// <summary>
        /// Searches persons of type Farmaceutico by the typed name. A chosen person is assigned to
        /// ResponsavelTecnico. The navigation callback runs the command passed in, and each pick is
        /// checked by ValidacaoResponsavelTecnico.
        /// </summary>
        private async void PesquisarResponsavelTecnico(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeResponsavelTecnico, TipoPessoaCadastro.Farmaceutico,
               (PessoaDto pessoa) => { ResponsavelTecnico = pessoa; },
               (parametro) => { navegarCommand.Execute(parametro); }, true, ValidacaoResponsavelTecnico);
        }

        #endregion

        #region CpfResponsavelTecnico

        /// <summary>
        /// The required rule sits on the CPF, not on the name, so only an actual selection
        /// satisfies it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(
            AllowEmptyStrings = false,
            ErrorMessage = "O campo 'Responsável Técnico' é obrigatório.")]
        public string CpfResponsavelTecnico
        {
            get { return GetProperty(() => CpfResponsavelTecnico); }
            set
            {
                SetProperty(() => CpfResponsavelTecnico, value,
                    () =>
                    {
                        Dto.CpfResponsavelTecnico = value;
                    });
            }
        }

        #endregion

        #region ResponsavelTecnicoCommandParameter

        public SelecaoCommandParameter<PessoaDto> ResponsavelTecnicoCommandParameter
        {
            get
            {
                // Each read builds a fresh parameter that targets "PessoaListaView". It uses the
                // same assignment and validation as the search.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                    pessoa => { ResponsavelTecnico = pessoa; }, ValidacaoResponsavelTecnico);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoResponsavelTecnico
        {
            get
            {
                // A person passes only when Fisica.Farmaceutico is not a FarmaceuticoDtoNull.
                // Otherwise the message is shown centred.
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => HelperObject.IsNot<FarmaceuticoDtoNull>(pessoaDto.Fisica.Farmaceutico),
                    "Selecione uma pessoa do tipo 'Farmacêutico'!", TipoPessoaCadastro.Farmaceutico, HorizontalAlignment.Center);
            }
        }

        #endregion

        #region Metodos ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // Month and year both come from the date shifted back one month, so month 1 gives
            // month 12 of the year before. DaysInMonth then supplies 28, 29, 30 or 31 as the last
            // day.
            var mesPassado = DateTime.Now.AddMonths(-1).Month;
            var anoPassado = DateTime.Now.AddMonths(-1).Year;
            Data = new DateTime(anoPassado, mesPassado, DateTime.DaysInMonth(anoPassado, mesPassado));
            Dto.CnpjEmitente = EmpresaLogada.CpfCnpj;
        }

        #endregion

        #region IViewModelBase

        public string ToTituloLista()
        {
            // Both titles are empty for this screen.
            return string.Empty;
        }
        public string ToTituloFicha()
        {
            return string.Empty;
        }

        #endregion

        #region IFormulario

        public IFormulario CriarFormulario()
        {
            // The form gets the same Dto instance that the property setters fill in.
            return new GerarInventarioSngpcFormulario(Dto);
        }

        #endregion
    }
}
