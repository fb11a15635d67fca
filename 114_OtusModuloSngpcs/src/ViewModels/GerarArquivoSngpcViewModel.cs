/*
 * Holds the period, the technical pharmacist and that person's CPF for the SNGPC file tab. It
 * mirrors the period and the CPF into the GerarArquivoSngpcDto through SetProperty callbacks.
 * Choosing a person fills in the CPF and the name, and erasing the name resets the person to a
 * PessoaDtoNull. A person can be picked by text search or from a list, and both paths use the same
 * pharmacist check.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using System.Windows.Media.Effects;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoArquivosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.InventarioModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Movimentacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Movimentacoes.Movimentacao;
using MelriRa.Application.Main.Dto.Vendas.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Parametros;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Application.Main.Dto.Auxiliares.TissModulo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Vendas.AuxiliaresMovimentacao;
using MelriRa.Application.Main.Dto.Vendas.Tabelas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Navegacoes;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Modulos.Movimentacao.ViewModels;
using Prism.Modularity;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarArquivoSngpcViewModel : ViewModelDtoBase<GerarArquivoSngpcDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        #region Constructors

        public GerarArquivoSngpcViewModel()
        {
        }

        public GerarArquivoSngpcViewModel(GerarArquivoSngpcDto gerarArquivoSngpcDto)
            : base(gerarArquivoSngpcDto)
        {
        }

        #endregion

        #region Propriedades

        public DateTime DataInicial
        {
            get => GetProperty(() => DataInicial);
            // DevExpress SetProperty runs the callback only when the value changes, which keeps
            // Dto.DataInicial in step with the property.
            set => SetProperty(() => DataInicial, value, () =>
            {
                Dto.DataInicial = value;
            });
        }

        public DateTime DataFinal
        {
            get => GetProperty(() => DataFinal);
            set => SetProperty(() => DataFinal, value, () =>
            {
                Dto.DataFinal = value;
            });
        }

        public PessoaDto ResponsavelTecnico
        {
            get => GetProperty(() => ResponsavelTecnico);
            // The person itself never reaches the DTO; only its CPF does, through
            // AoAlterarResponsavelTecnico.
            set => SetProperty(() => ResponsavelTecnico, value, AoAlterarResponsavelTecnico);
        }

        private void AoAlterarResponsavelTecnico()
        {
            // Expects a non-null person. Clearing goes through PessoaDtoNull, whose own CPF and
            // text then fill these two fields.
            CpfResponsavelTecnico = ResponsavelTecnico.CpfCnpj;
            NomeResponsavelTecnico = ResponsavelTecnico.ToText;
        }

        public string NomeResponsavelTecnico
        {
            get => GetProperty(() => NomeResponsavelTecnico);
            // The name stays in the view model only; the DTO gets the CPF but not the name.
            set => SetProperty(() => NomeResponsavelTecnico, value, RemoverResponsavelTecnicoQuandoNomeApagado);
        }

        private void RemoverResponsavelTecnicoQuandoNomeApagado()
        {
            // Example: with a real person selected, the user erases the name. ResponsavelTecnico
            // becomes PessoaDtoNull, AoAlterar copies that object's CPF and text, and this check
            // then stops because the person is already PessoaDtoNull.
            if (HelperString.IsNullOrEmpty(NomeResponsavelTecnico) && HelperObject.IsNot<PessoaDtoNull>(ResponsavelTecnico))
            {
                ResponsavelTecnico = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Expression-bodied, so every read creates a new DelegateCommand. The view passes in the
        /// command that handles navigation.
        /// </summary>
        public ICommand PesquisarResponsavelTecnicoCommand => new DelegateCommand<ICommand>(PesquisarResponsavelTecnico);

        private async void PesquisarResponsavelTecnico(ICommand navegarCommand)
        {
            // Searches pharmacists by the typed name. The first callback stores a chosen person,
            // and the second forwards a navigation parameter to the command the view supplied.
            await PesquisaPessoa.ExecutarAsync(NomeResponsavelTecnico, TipoPessoaCadastro.Farmaceutico, pessoa =>
            {
                ResponsavelTecnico = pessoa;
            }, parametro =>
            {
                navegarCommand.Execute(parametro);
            }, validateParameter: ValidacaoResponsavelTecnico);
        }

        /// <summary>
        /// The CPF, not the person, carries the requirement, so a missing technician appears as an
        /// empty-CPF error.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Responsável Técnico' é obrigatório.")]
        public string CpfResponsavelTecnico
        {
            get => GetProperty(() => CpfResponsavelTecnico);
            set => SetProperty(() => CpfResponsavelTecnico, value, () =>
            {
                Dto.CpfResponsavelTecnico = value;
            });
        }

        /// <summary>
        /// Used for list-based picking: it targets PessoaListaView and stores the chosen person,
        /// applying the same check as the search.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> ResponsavelTecnicoCommandParameter =>
            new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa =>
            {
                ResponsavelTecnico = pessoa;
            }, ValidacaoResponsavelTecnico);

        /// <summary>
        /// Accepts a person only when Fisica.Farmaceutico is not FarmaceuticoDtoNull, and shows the
        /// message otherwise.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoResponsavelTecnico => new ValidateParameterPessoa<PessoaDto>(pessoaDto => {return pessoaDto.Fisica.Farmaceutico.IsNot<FarmaceuticoDtoNull>();}, "Selecione uma pessoa do tipo 'Farmacêutico'!", TipoPessoaCadastro.Farmaceutico);


        #endregion

        #region Methods

        public override void ProjectedAsViewModel()
        {
            // The default period runs from five days before now up to now, both keeping the
            // current time of day.
            DataInicial = DateTime.Now.AddDays(-5);
            DataFinal = DateTime.Now;
            // The emitter CNPJ goes straight into the DTO from the logged-in company and has no
            // bound property.
            Dto.CnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpj;
        }
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
        public IFormulario CriarFormulario()
        {
            // Each call returns a new form over this view model's DTO.
            return new GerarArquivoSngpcFormulario(Dto);
        }

        #endregion
    }
}
