/*
 * Handles the industry-employee role of a physical person: admission date, salary, production flag
 * and employing company. ProjectedAsViewModel maps a DateTime.MinValue date to an empty one. In
 * matrix/branch setups the user picks the company; otherwise the logged-in company is fixed. A
 * company search goes through PesquisaPessoa and accepts only a person marked as Emitente; a pick
 * stores both the name and the Id. AtualizarDto writes the result under
 * pessoa.Fisica.ColaboradorIndustria.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas.Tiposcadastro.Listas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class ColaboradorIndustriaViewModel : TipoCadastro<ColaboradorIndustriaDto, ColaboradorIndustriaDtoNull>
    {
        public ColaboradorIndustriaViewModel(ColaboradorIndustriaDto dto) : base(dto)
        {
        }

        [NaoPermitirDataMinima(ErrorMessage = "O campo 'Data de admissão' é obrigatório.")]
        public DateTime? DataAdmissao
        {
            get { return GetProperty(() => DataAdmissao); }
            set { SetProperty(() => DataAdmissao, value); }
        }

        /// <summary>
        /// A salary of zero or less fails validation.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Salário' é obrigatório.")]
        public decimal Salario
        {
            get { return GetProperty(() => Salario); }
            set { SetProperty(() => Salario, value); }
        }

        public bool PodeVisualizarSalario
        {
            // This permission check runs on every read.
            get { return DadosSistema.VerificarPermissao<Pessoa, PermitirVisualizarSalarioColaborador>(); }
        }

        public bool Producao
        {
            get { return GetProperty(() => Producao); }
            set { SetProperty(() => Producao, value); }
        }

        /// <summary>
        /// The parameter is assigned only when IsMatrizFilial is true; otherwise it stays null.
        /// </summary>
        public ISelecaoCommandParameter EmpresaCommandParameter { get; set; }

        /// <summary>
        /// A new validator is created on each access. It accepts a person only if
        /// pessoa.Juridica.Emitente.IsEmitente is true; otherwise it shows the given message,
        /// centred.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoEmpresa => new ValidateParameterPessoa<PessoaDto>(
            pessoa => pessoa.Juridica.Emitente.IsEmitente,
            "Selecione uma pessoa do tipo 'Emitente'!",
            TipoPessoaCadastro.Empresa,
            HorizontalAlignment.Center);

        /// <summary>
        /// The name is kept for display and the Id is kept as the reference that AtualizarDto
        /// saves.
        /// </summary>
        private void SelecionouEmpresa(PessoaDto dto)
        {
            Empresa = dto.Nome;
            EmpresaReferencia = dto.Id;
        }

        /// <summary>
        /// A new command is created on each read, and its parameter is the navigation command used
        /// by the search.
        /// </summary>
        public ICommand PesquisarEmpresaCommand => new DelegateCommand<ICommand>(PesquisarEmpresa);

        /// <summary>
        /// The search term is the current Empresa text and the results are limited to
        /// TipoPessoaCadastro.Empresa. A pick goes to SelecionouEmpresa, and navegarCommand
        /// receives whatever parameter the search passes to it.
        /// </summary>
        private async void PesquisarEmpresa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(Empresa, TipoPessoaCadastro.Empresa, SelecionouEmpresa,
                parametro => navegarCommand.Execute(parametro),
                true,
                ValidacaoEmpresa);
        }

        [Required(ErrorMessage = "A 'Empresa' é obrigatória!")]
        public string Empresa
        {
            get { return GetProperty(() => Empresa); }
            set { SetProperty(() => Empresa, value); }
        }

        /// <summary>
        /// This is a plain property with no change notification, so setting it alone does not
        /// update bindings.
        /// </summary>
        public string EmpresaReferencia { get; set; }

        public bool IsMatrizFilial => DadosSistema.IsMatrizFilial;

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            if (pessoa == null) return;

            // The role is stored under the physical-person part instead of on PessoaDto itself.
            // Unlike the other sections, this method does not call base.AtualizarDto.
            var fisca = pessoa.Fisica;

            fisca.ColaboradorIndustria = !Selecionado
                ? (ColaboradorIndustriaDto)new ColaboradorIndustriaDtoNull()
                : new ColaboradorIndustriaDto
                {
                    DataAdmissao = DataAdmissao?.Date ?? DateTime.MinValue,
                    Salario = Salario,
                    Producao = Producao,
                    EmpresaReferencia = EmpresaReferencia,
                    Empresa = Empresa
                };
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            DataAdmissao = Dto.DataAdmissao == DateTime.MinValue ? (DateTime?)null : Dto.DataAdmissao;
            Salario = Dto.Salario;
            Producao = Dto.Producao;

            // Only in matrix/branch setups do the company values come from the DTO. Otherwise the
            // logged-in company replaces whatever the DTO held.
            if(IsMatrizFilial)
            {
                EmpresaCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouEmpresa, ValidacaoEmpresa);
                Empresa = Dto.Empresa;
                EmpresaReferencia = Dto.EmpresaReferencia;
            }
            else
            {
                EmpresaReferencia = DadosSistema.EmpresaLogada.Id;
                Empresa = DadosSistema.EmpresaLogada.Nome;
            }
        }
    }
}
