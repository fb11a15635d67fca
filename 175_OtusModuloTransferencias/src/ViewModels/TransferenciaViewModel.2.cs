/*
 * View model for a transfer between two accounts. ProjectedAsViewModel copies the DTO's companies,
 * account lists and data into bindable properties, and AtualizarDto writes them back into a
 * TransferenciaDto. EmpresaDestino and NomeEmpresaDestino keep each other in step: setting the
 * company refreshes the name, and clearing the name replaces the company with a PessoaDtoNull. The
 * destination company is chosen either from a selection view or by a name search, and both routes
 * require an Emitente. AtualizarDto reads the selected items of ContasOrigem and ContasDestino,
 * which ProjectedAsViewModel creates.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaViewModel : ViewModelDtoBase<TransferenciaDto>, IViewModelPrincipal
    {
        #region Constructors

        public TransferenciaViewModel() { }

        public TransferenciaViewModel(TransferenciaDto dto)
            : base(dto)
        { }

        #endregion

        #region Properties

        #region Empresa

        /// <summary>
        /// Each read builds a new parameter that opens "PessoaListaView". The chosen person is
        /// checked by ValidacaoEmpresaDestino and then assigned to EmpresaDestino.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> EmpresaCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    x => { EmpresaDestino = x; },
                    ValidacaoEmpresaDestino);
            }
        }

        /// <summary>
        /// Accepts a person only when Juridica.Emitente is exactly an EmitenteDto. Any other person
        /// gets the message asking for an 'Emitente'.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoEmpresaDestino
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(x => HelperObject.IsExactlyObject<EmitenteDto>(x.Juridica.Emitente),
                                                              "Selecione uma pessoa do tipo 'Emitente'!",
                                                              TipoPessoaCadastro.Emitente);
            }
        }

        public ICommand PesquisarEmpresaDestinoCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarEmpresaDestino); }
        }

        /// <summary>
        /// Searches by the name currently typed, limited to Emitente. A found person goes to
        /// EmpresaDestino, and navigation is delegated to the command passed in as the parameter.
        /// </summary>
        private async void PesquisarEmpresaDestino(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeEmpresaDestino,
                                                    TipoPessoaCadastro.Emitente,
                                                    x => { EmpresaDestino = x; },
                                                    parametro => navegarCommand.Execute(parametro),
                                                    validateParameter: ValidacaoEmpresaDestino);
        }

        /// <summary>
        /// In this class it is set only from Dto.Empresa and copied back unchanged by AtualizarDto.
        /// </summary>
        public PessoaDto Empresa { get; protected set; }

        public PessoaDto EmpresaDestino
        {
            get { return GetProperty(() => EmpresaDestino); }
            // Changing the company rewrites the displayed name. A person named "Matriz" shows
            // "Matriz", while null or PessoaDtoNull shows an empty string.
            set { SetProperty(() => EmpresaDestino, value, () => { NomeEmpresaDestino = ObterNomeEmpresaDestino(); }); }
        }

        public string NomeEmpresaDestino
        {
            get { return GetProperty(() => NomeEmpresaDestino); }
            // Clearing the text runs RemoverEmpresaDestinoQuandoNomeApagado, so an erased name
            // also drops the selected company.
            set { SetProperty(() => NomeEmpresaDestino, value, RemoverEmpresaDestinoQuandoNomeApagado); }
        }

        private string ObterNomeEmpresaDestino()
        {
            if (HelperObject.IsNull(EmpresaDestino) || HelperObject.Is<PessoaDtoNull>(EmpresaDestino))
                return string.Empty;

            return EmpresaDestino.Nome;
        }

        /// <summary>
        /// The PessoaDtoNull check stops an already-null company from being replaced again when its
        /// setter writes the empty name back.
        /// </summary>
        private void RemoverEmpresaDestinoQuandoNomeApagado()
        {
            if (HelperString.IsNullOrEmpty(NomeEmpresaDestino) && HelperObject.IsNotNull(EmpresaDestino) && HelperObject.IsNot<PessoaDtoNull>(EmpresaDestino))
                EmpresaDestino = new PessoaDtoNull();
        }

        #endregion

        #region List Contas

        /// <summary>
        /// Origin and destination are separate lists filled from the same Dto.Contas, so each keeps
        /// its own selection.
        /// </summary>
        public Lista<ContaDto> ContasOrigem { get; set; }

        public Lista<ContaDto> ContasDestino { get; set; }

        #endregion

        #region Dados

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        /// <summary>
        /// Zero or negative amounts fail validation with this message.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime DataHoraCompetencia
        {
            get { return GetProperty(() => DataHoraCompetencia); }
            set { SetProperty(() => DataHoraCompetencia, value); }
        }

        #endregion

        #endregion

        #region Methods

        public override void ProjectedAsViewModel()
        {
            // The lists must exist before Posicionar selects the DTO's accounts below.
            CriarContasOrigem();
            CriarContasDestino();

            Empresa = Dto.Empresa;
            EmpresaDestino = Dto.EmpresaDestino;

            // Selects the account whose Id matches the DTO's origin account. The destination list
            // does the same on the next line.
            ContasOrigem.Posicionar(x => x.Id == Dto.ContaOrigem.Id);
            ContasDestino.Posicionar(x => x.Id == Dto.ContaDestino.Id);

            Descricao = Dto.Descricao;
            Documento = Dto.Documento;
            Observacao = Dto.Observacao;
            Valor = Dto.Valor;
            DataHoraCompetencia = Dto.DataHoraCompetencia;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the object passed is not a TransferenciaDto, nothing is written and the base
            // update is skipped.
            var transferenciaDto = dto as TransferenciaDto;

            if (HelperObject.IsNull(transferenciaDto))
                return;

            transferenciaDto.Empresa = Empresa;
            transferenciaDto.EmpresaDestino = EmpresaDestino;
            transferenciaDto.ContaOrigem = ContasOrigem.ItemSelecionado;
            transferenciaDto.ContaDestino = ContasDestino.ItemSelecionado;
            // The description is built from the selected accounts rather than the Descricao
            // property. Accounts "Caixa" and "Banco" give "Transferência Caixa para Banco".
            transferenciaDto.Descricao = string.Format("Transferência {0} para {1}", ContasOrigem.ItemSelecionado.Descricao, ContasDestino.ItemSelecionado.Descricao);
            transferenciaDto.Documento = Documento;
            transferenciaDto.Observacao = Observacao;
            transferenciaDto.Valor = Valor;
            transferenciaDto.DataHoraCompetencia = DataHoraCompetencia;

            // The base update gets the same object after all transfer fields are filled.
            base.AtualizarDto(ref transferenciaDto);
        }

        /// <summary>
        /// Replaces any existing list with a new one holding every account in Dto.Contas.
        /// </summary>
        private void CriarContasOrigem()
        {
            ContasOrigem = new Lista<ContaDto>();

            ContasOrigem.Adicionar(Dto.Contas);
        }

        private void CriarContasDestino()
        {
            ContasDestino = new Lista<ContaDto>();

            ContasDestino.Adicionar(Dto.Contas);
        }

        public IFormulario CriarFormulario()
        {
            // The form is built from Dto, so property edits appear in it only after AtualizarDto
            // has written them.
            return new TransferenciaFormulario(Dto);
        }

        #endregion

        #region ViewModelTitulo Membros

        public string ToTituloLista()
        {
            return "Transferências entre contas";
        }

        public string ToTituloFicha()
        {
            return "Transferência entre conta";
        }

        #endregion
    }
}
