/*
 * View model for a single production order. ProjectedAsViewModel copies an OrdemProducaoDto into
 * observable properties, and AtualizarDto writes them back before the base update. Choosing a
 * product through ProdutoCommandParameter fills in the product description, reference and
 * technical sheet, and fills in the quantity if it is still zero. Setting ProdutoServicoEmpresa
 * then asks whether raw-material costs should be revised, and on a yes it calls the action
 * registered through SetarAcaoNavegacao. The class also supplies form creation, titles and a
 * selection toggle.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validators;
using Otus.Infraestrutura.ViewModels;
using Prism.Commands;
using Prism.Regions;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Modal.Base.Builder;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class OrdemProducaoViewModel : ViewModelDtoBase<OrdemProducaoDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase, IViewModelSelecao
    {
        #region Fields

        /// <summary>
        /// Callback stored by SetarAcaoNavegacao and invoked from the ProdutoServicoEmpresa setter
        /// when the user answers yes, so it has to be set before a product is chosen.
        /// </summary>
        private Action<ProdutoServicoEmpresaDto> _action;

        #endregion

        #region Constructors

        public OrdemProducaoViewModel() : base() { }

        public OrdemProducaoViewModel(OrdemProducaoDto dto) : base(dto) { }

        #endregion

        #region Properties

        public ISelecaoCommandParameter ProdutoCommandParameter
        {
            get
            {
                // A new parameter is built on every get. It targets ProdutoServicoListaView and is
                // paired with a ValidateParameter that accepts only records whose type is
                // ProdutoProduzido.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                    dto =>
                    {
                        // This assignment goes through the setter below, which hands SetProperty
                        // the callback that schedules the cost-revision question.
                        ProdutoServicoEmpresa = dto;
                        ProdutoProduzidoDescricao = dto.ToText;
                        ProdutoProduzidoReferencia = dto.ProdutoServico.Id;
                        FichaTecnicaDto = dto.ProdutoEmpresa.FichaTecnica;

                        // A quantity the user already entered is kept, and only zero is replaced
                        // by the technical sheet's forecast, e.g. 0 with PrevisaoProducao 50
                        // becomes 50.
                        if (Quantidade == 0)
                            Quantidade = FichaTecnicaDto.PrevisaoProducao;

                    },
                    new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido, "Informe um registro do tipo 'Produto Produzido'!", HorizontalAlignment.Center));
            }
        }

        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public DateTime DataHoraEmissao
        {
            get { return GetProperty(() => DataHoraEmissao); }
            set { SetProperty(() => DataHoraEmissao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }
      
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo 'Quantidade' deve ser maior que zero.")]
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Produto' é obrigatório.")]
        public string ProdutoProduzidoDescricao
        {
            get { return GetProperty(() => ProdutoProduzidoDescricao); }
            set { SetProperty(() => ProdutoProduzidoDescricao, value); }
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return GetProperty(() => ProdutoServicoEmpresa); }
            set
            {
                // The callback goes through DormirAsync with 500 before showing the yes/no dialog.
                // It captures value, so the action receives the product that was just chosen.
                SetProperty(() => ProdutoServicoEmpresa, value, () =>
                {
                    DormirAsync(500, x =>
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("Deseja revisar e atualizar os custos das matérias-primas antes de continuar?") == MessageBoxResult.Yes)
                            _action(value);
                    });

                });
            }
        }

        /// <summary>
        /// These plain auto-properties raise no change notification through SetProperty. They are
        /// filled by product selection and by ProjectedAsViewModel.
        /// </summary>
        public string ProdutoProduzidoReferencia { get; set; }

        public FichaTecnicaDto FichaTecnicaDto { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// ProdutoServicoEmpresa is left untouched here, so loading a record does not open the cost
        /// dialog and does not change how AtualizarDto builds the description.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            this.Numero = this.Dto.Numero;
            this.DataHoraEmissao = this.Dto.DataHoraEmissao;
            this.Quantidade = this.Dto.Quantidade;
            this.Descricao = this.Dto.Descricao;
            this.Observacao = this.Dto.Observacao;
            this.ProdutoProduzidoDescricao = Dto.ProdutoProduzidoDescricao;
            this.ProdutoProduzidoReferencia = Dto.ProdutoProduzidoReferencia;
            this.FichaTecnicaDto = Dto.FichaTecnicaDto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var ordemProducao = dto as OrdemProducaoDto;
            // When dto is not an OrdemProducaoDto, nothing is copied and the base update is
            // skipped.
            if (ordemProducao.IsNull())
                return;

            ordemProducao.Numero = this.Numero;
            ordemProducao.DataHoraEmissao = this.DataHoraEmissao;
            ordemProducao.Quantidade = this.Quantidade;
            ordemProducao.Descricao = this.Descricao;
            ordemProducao.Observacao = this.Observacao;
            ordemProducao.ProdutoProduzidoReferencia = ProdutoProduzidoReferencia;
            // If a product was picked in this session, its internal code is prefixed, e.g.
            // CodigoInterno "P10" and description "Mesa" give "P10-Mesa". Otherwise the
            // description is stored as it stands.
            ordemProducao.ProdutoProduzidoDescricao = ProdutoServicoEmpresa.IsNull() ? ProdutoProduzidoDescricao : $"{ProdutoServicoEmpresa.ProdutoServico.CodigoInterno}-{ProdutoProduzidoDescricao}";
            ordemProducao.FichaTecnicaDto = FichaTecnicaDto;
            base.AtualizarDto(ref ordemProducao);
        }

        public IFormulario CriarFormulario()
        {
            return new OrdemProducaoFormulario(this.Dto);
        }

        public string ToTituloFicha() { return "Ordem de produção"; }
        public string ToTituloLista() { return "Ordens de produção"; }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Flips the flag, so a second call undoes the first.
            Selecionado = !Selecionado;
        }

        public void SetarAcaoNavegacao(Action<ProdutoServicoEmpresaDto> action)
        {
            _action = action;
        }

        #endregion Methods
    }
}
