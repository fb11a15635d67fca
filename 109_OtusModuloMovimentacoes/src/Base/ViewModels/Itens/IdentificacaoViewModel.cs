/*
 * Edits the identification part of a movement item: its number, product or service, NCM/NBS code,
 * barcode, unit of measure and fiscal operation (CFOP). The constructor loads the movement's
 * fiscal operations into a selectable list sorted by CFOP code, then selects the one the item
 * already carries. From then on, every change of selection in that list is written straight into
 * the item DTO. ProjectedAsViewModel copies DTO values into the bindable properties and fills the
 * unit list, and AtualizarDto writes them back into a target item. The owning movement's type
 * (entry or exit) decides which CFOPs pass validation and whether the description may be edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UnidadesMedidaOperacaoExterior;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens
{
    public class IdentificacaoViewModel : ViewModelDtoBase<ItemDto>
    {
        /// <summary>
        /// Owning movement, read for its type, its fiscal operations and its units of measure.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;

        public IdentificacaoViewModel(ItemDto dto, MovimentacaoDto movimentacaoDto)
            : base(dto)
        {
            _movimentacaoDto = movimentacaoDto;

            // Order matters: PosicionarCfop searches the list that AdicionarCfops builds, so
            // swapping these calls would search the old or an empty list.
            AdicionarCfops(movimentacaoDto.OperacoesFiscais);
            PosicionarCfop();
        }

        /// <summary>
        /// Selects the item's current CFOP only when the list holds an operation with the same
        /// code; otherwise the list stays unpositioned and OperacaoFiscalCodigo keeps 0, which the
        /// Range rule reports as missing.
        /// </summary>
        private void PosicionarCfop()
        {
            var cfop = Dto.OperacaoFiscal.Cfop.Codigo;

            if (OperacoesFiscais.Itens.Select(x => x.Cfop.Codigo).Any(i => i.Equals(cfop)))
            {
                OperacoesFiscais.Posicionar(x => x.Cfop.Codigo.Equals(cfop));
                OperacaoFiscal = OperacoesFiscais.ItemSelecionado;
                OperacaoFiscalCodigo = OperacoesFiscais.ItemSelecionado.Cfop.Codigo;
            }
        }

        /// <summary>
        /// Built anew on every read; the operation picked in the list view is added to the list and
        /// then selected by matching CFOP code.
        /// </summary>
        public virtual SelecaoCommandParameter<OperacaoFiscalDto> CfopCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView",
                                                                               operacaoFiscal =>
                                                                               {
                                                                                   OperacoesFiscais.Adicionar(operacaoFiscal);
                                                                                   OperacoesFiscais.Posicionar(
                                                                                       x =>
                                                                                       x.Cfop.Codigo.Equals(
                                                                                           operacaoFiscal.Cfop.Codigo));
                                                                               },
                                                                               new ValidateParameter<OperacaoFiscalDto>(
                                                                                   x =>
                                                                                       {
                                                                                           // Entry movements accept only codes below 5000, any
                                                                                           // other type any positive code; e.g. 1102 passes on
                                                                                           // an entry while 5102 fails with the message below.
                                                                                           return _movimentacaoDto.Tipo == TipoMovimentacao.Entrada ? x.Cfop.Codigo < 5000 : x.Cfop.Codigo > 0;
                                                                                       },
                                                                                   "Informe uma CFOP de entrada.",
                                                                                   HorizontalAlignment.Center));
            }
        }

        /// <summary>
        /// Plain property without change notification; AtualizarDto stamps the current time when it
        /// is still DateTime.MinValue.
        /// </summary>
        public DateTime DataHora { get; set; }

        public int NumeroItem
        {
            get { return GetProperty(() => NumeroItem); }
            // The callback mirrors the value into the DTO whenever SetProperty reports a change.
            set { SetProperty(() => NumeroItem, value, () => Dto.Numero = NumeroItem); }
        }

        public ProdutoServicoDto ProdutoServico
        {
            get { return GetProperty(() => ProdutoServico); }
            set { SetProperty(() => ProdutoServico, value, () => Dto.ProdutoServico = ProdutoServico); }
        }

        public Boolean PermiteAlterarDescricaoItem
        {
            // False when no movement is attached; otherwise true only for exit movements whose
            // user holds the description-editing permission.
            get { return _movimentacaoDto != null && _movimentacaoDto.Tipo == TipoMovimentacao.Saida && DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirAlterarDescricaoItem>(); }
        }

        public String ViewNcmNbs
        {
            // Services from abroad are classified by NBS, every other product type by NCM.
            get { return Dto.ProdutoServico.Tipo == TipoProdutoServico.ServicoExterior ? "NBSListaView" : "NCMListaView"; }
        }

        public SelecaoCommandParameter<NCMNBSDto> NCMCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<NCMNBSDto>(ViewNcmNbs,
                                                               ncm =>
                                                               {
                                                                   // For definitive-export natures the chosen code is
                                                                   // looked up for an exterior unit of measure, and if
                                                                   // one exists the unit list moves to the unit with
                                                                   // the same sigla; NcmNbs is set in every case.
                                                                   if (Dto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao.Equals(MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.DefinitivaExportacao))
                                                                   {
                                                                       var unidadeMedidaOperacaoExterior = UnidadeMedidaOperacaoExteriorValueObjectRepository.ObterPorCodigo(ncm.Codigo);

                                                                       if (HelperObject.IsNotNull(unidadeMedidaOperacaoExterior))
                                                                       {
                                                                           UnidadesMedida.Posicionar(x => x.Sigla.Equals(unidadeMedidaOperacaoExterior.Sigla));
                                                                       }
                                                                   }

                                                                   NcmNbs = ncm;
                                                               }, true);
            }
        }

        public NCMNBSDto NcmNbs
        {
            get { return GetProperty(() => NcmNbs); }
            set { SetProperty(() => NcmNbs, value); }
        }

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            set { SetProperty(() => CodigoBarras, value); }
        }

        public Lista<OperacaoFiscalDto> OperacoesFiscais
        {
            get { return GetProperty(() => OperacoesFiscais); }
            set { SetProperty(() => OperacoesFiscais, value); }
        }

        public OperacaoFiscalDto OperacaoFiscal
        {
            get { return GetProperty(() => OperacaoFiscal); }
            set { SetProperty(() => OperacaoFiscal, value); }
        }

        /// <summary>
        /// Range starts at 1, so the default 0 of an unselected CFOP fails validation; the setter
        /// raises Valido so the screen's validity refreshes with the code.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(1, Int32.MaxValue, ErrorMessage = "O campo 'CFOP' é obrigatório'")]
        public int OperacaoFiscalCodigo
        {
            get { return GetProperty(() => OperacaoFiscalCodigo); }
            set
            {
                SetProperty(() => OperacaoFiscalCodigo, value, () => RaisePropertyChanged(() => Valido));
            }
        }

        /// <summary>
        /// Replaces the list rather than refilling it, ordering by CFOP code ascending and adding
        /// without positioning, so nothing is selected until PosicionarCfop or the user picks one.
        /// </summary>
        public void AdicionarCfops(IEnumerable<OperacaoFiscalDto> operacoesFiscal)
        {
            var operacoesFiscalOrder = operacoesFiscal.OrderBy(x => x.Cfop.Codigo);

            if (HelperObject.IsNotNull(OperacoesFiscais))
            {
                // Detaching first keeps a discarded list from still writing its selection into
                // this item's DTO.
                OperacoesFiscais.AlterouItemSelecionadoEvent -= OperacoesFiscaisOnAlterouItemSelecionadoEvent;
            }

            OperacoesFiscais = new Lista<OperacaoFiscalDto>();
            OperacoesFiscais.Limpar();
            OperacoesFiscais.AdicionarSemPosicionar(operacoesFiscalOrder.Where(x => HelperObject.IsExactlyObject<OperacaoFiscalDto>(x)));

            OperacoesFiscais.AlterouItemSelecionadoEvent += OperacoesFiscaisOnAlterouItemSelecionadoEvent;
        }

        private void OperacoesFiscaisOnAlterouItemSelecionadoEvent(object sender, OperacaoFiscalDto operacaoFiscalDto)
        {
            // Keeps the DTO and the bound property in step with the list selection.
            Dto.OperacaoFiscal = operacaoFiscalDto;
            OperacaoFiscal = operacaoFiscalDto;
        }

        public bool BloquearAlteracaoOperacaoFiscal
        {
            // Read straight from the DTO, so no change notification is raised for it.
            get { return Dto.BloquearAlteracaoOperacaoFiscal; }
        }

        public bool IsReadOnly
        {
            get { return GetProperty(() => IsReadOnly); }
            set { SetProperty(() => IsReadOnly, value); }
        }

        public Lista<UnidadeMedidaDto> UnidadesMedida
        {
            get { return GetProperty(() => UnidadesMedida); }
            set { SetProperty(() => UnidadesMedida, value); }
        }

        /// <summary>
        /// Creates the unit list on first use, fills it from the movement and positions it on the
        /// product's tributable unit by Id, then copies the DTO values; items computed by the
        /// system become read-only.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            if (HelperObject.IsNull(UnidadesMedida)) UnidadesMedida = new Lista<UnidadeMedidaDto>();

            UnidadesMedida.Adicionar(_movimentacaoDto.UnidadesMedida);
            UnidadesMedida.Posicionar(x => x.Id == Dto.ProdutoServico.UnidadeMedidaTributavel.Id);

            NumeroItem = Dto.Numero;
            ProdutoServico = Dto.ProdutoServico;
            NcmNbs = Dto.NcmNbs;
            CodigoBarras = Dto.ProdutoServico.Produto.CodigoBarras;
            OperacaoFiscal = Dto.OperacaoFiscal;
            DataHora = Dto.DataHora;
            IsReadOnly = Dto.CalculadoPeloSistema;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Targets that are not an ItemDto are left untouched.
            var itemDto = dto as ItemDto;

            if (HelperObject.IsNull(itemDto)) return;

            itemDto.Numero = NumeroItem;
            itemDto.ProdutoServico = ProdutoServico;
            // Writes the selected unit into the ProdutoServico object, which is the same instance
            // held by the ProdutoServico property.
            itemDto.ProdutoServico.UnidadeMedidaTributavel = UnidadesMedida.ItemSelecionado;
            itemDto.NcmNbs = NcmNbs;
            itemDto.ProdutoServicoEmpresaReferencia = Dto.ProdutoServicoEmpresaReferencia;
            // A missing operation becomes an OperacaoFiscalDtoNull, so the target never holds null
            // here.
            itemDto.OperacaoFiscal = OperacaoFiscal ?? new OperacaoFiscalDtoNull();
            itemDto.DataHora = DataHora == DateTime.MinValue ? DateTime.Now : DataHora;
        }
    }
}
