/*
 * Edits one line item of a delivery control. ProjectedAsViewModel loads quantities and product
 * data from a ControleEntregaItemDto, a callback keeps the pending quantity in step with the
 * delivered quantity, the returned quantity is checked against what was already delivered, and
 * AtualizarDto writes everything back. Call ProjectedAsViewModel before editing. It leaves
 * IsRegistroEntrega false, and a caller registering a new delivery sets it true afterwards, so
 * later edits of QuantidadeEntregue subtract from the pending amount saved at load time rather
 * than from the total quantity.
 */
using Otus.DomainSpecific;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validate;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class ItemEntregaViewModel : ViewModelDtoBase<ControleEntregaItemDto>
    {
        /// <summary>
        /// Pending quantity as read from the DTO at projection, kept as the baseline that
        /// registration mode subtracts from.
        /// </summary>
        private decimal _quantidadePendente;
        /// <summary>
        /// Upper limit for QuantidadeDevolvida, read by the static validator. Being static, it
        /// holds the value computed by whichever item last assigned QuantidadeDevolvida.
        /// </summary>
        private static decimal _quantidadePodeDevolver;

        public ItemEntregaViewModel(ControleEntregaItemDto dto, bool readOnly) : base(dto)
        {
            ReadOnly = readOnly;
        }

        public string ProdutoEmpresaReferencia { get; set; }
        public string CodigoInterno { get; set; }
        public string UnidadeMedida { get; set; }
        public string Localizacao { get; set; }
        public string Marca { get; set; }

        public bool ReadOnly
        {
            get { return GetProperty(() => ReadOnly); }
            set { SetProperty(() => ReadOnly, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "A 'Quantidade' deve ser maior que zero.")]
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "A 'Quantidade entregue' não pode ser negativa.")]
        public decimal QuantidadeEntregue
        {
            get { return GetProperty(() => QuantidadeEntregue); }
            set { SetProperty(() => QuantidadeEntregue, value, AtualizarQuantidadePendente); }
        }

        /// <summary>
        /// Runs as the callback of each QuantidadeEntregue set. In registration mode, a saved
        /// pending of 5 with 3 delivered gives a pending of 2. Otherwise, a Quantidade of 10 with 3
        /// delivered gives a pending of 7.
        /// </summary>
        private void AtualizarQuantidadePendente()
        {
            if (IsRegistroEntrega)
                QuantidadePendente = _quantidadePendente - QuantidadeEntregue;
            else
                QuantidadePendente = Quantidade - QuantidadeEntregue;
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "A 'Quantidade pendente' não pode ser negativa.")]
        public decimal QuantidadePendente
        {
            get { return GetProperty(() => QuantidadePendente); }
            set { SetProperty(() => QuantidadePendente, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "A 'Quantidade devolvida' não pode ser negativa.")]
        [CustomValidation(typeof(ItemEntregaViewModel), nameof(ValidarQuantidadeDevolvida), ErrorMessage = "'Quantidade devolvida' ultrapassa a quantidade entregue anteriormente.")]
        public decimal QuantidadeDevolvida
        {
            get { return GetProperty(() => QuantidadeDevolvida); }
            set
            {
                // The limit is computed from the current Quantidade and QuantidadePendente before
                // the new value is stored, so a Quantidade of 10 with a pending of 4 allows
                // returning up to 6.
                _quantidadePodeDevolver = Quantidade - QuantidadePendente;
                SetProperty(() => QuantidadeDevolvida, value);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Produto' é obrigatório.")]
        public string ProdutoServicoDescricao
        {
            get { return GetProperty(() => ProdutoServicoDescricao); }
            set { SetProperty(() => ProdutoServicoDescricao, value); }
        }

        /// <summary>
        /// Invoked through the CustomValidation attribute. It passes when the value does not exceed
        /// the shared limit, so against a limit of 6 a value of 6 passes and 7 fails. The failure
        /// carries an empty message, and the attribute declares the text.
        /// </summary>
        public static ValidationResult ValidarQuantidadeDevolvida(object value, ValidationContext context)
        {
            return (decimal)value <= _quantidadePodeDevolver ?
            ValidationResult.Success :
            new ValidationResult(string.Empty);
        }
        public bool IsRegistroEntrega
        {
            get { return GetProperty(() => IsRegistroEntrega); }
            set { SetProperty(() => IsRegistroEntrega, value); }
        }

        public override void ProjectedAsViewModel()
        {
            _quantidadePendente = Dto.QuantidadePendente;
            ProdutoEmpresaReferencia = Dto.ProdutoEmpresaReferencia;
            ProdutoServicoDescricao = Dto.ProdutoDescricao;
            Quantidade = Dto.Quantidade;
            // Assigned before QuantidadePendente, so the return limit computed in the setter uses
            // the pending value held before this load.
            QuantidadeDevolvida = Dto.QuantidadeDevolvida;
            QuantidadePendente = Dto.QuantidadePendente;
            // Loaded after Quantidade and QuantidadePendente, so any recomputation triggered by
            // this setter's callback works on the values already loaded above.
            QuantidadeEntregue = Dto.QuantidadeEntregue;
            CodigoInterno = Dto.CodigoInterno;
            UnidadeMedida = Dto.UnidadeMedida;
            Localizacao = Dto.Localizacao;
            Marca = Dto.Marca;
            IsRegistroEntrega = false;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var controleEntregaItem = dto as ControleEntregaItemDto;
            // Returns without changes when the argument is null or is not a
            // ControleEntregaItemDto.
            if (controleEntregaItem.IsNull())
                return;

            controleEntregaItem.ProdutoEmpresaReferencia = ProdutoEmpresaReferencia;
            controleEntregaItem.ProdutoDescricao = ProdutoServicoDescricao;
            controleEntregaItem.Quantidade = Quantidade;
            controleEntregaItem.QuantidadeDevolvida = QuantidadeDevolvida;
            controleEntregaItem.QuantidadeEntregue = QuantidadeEntregue;
            controleEntregaItem.QuantidadePendente = QuantidadePendente;
            controleEntregaItem.CodigoInterno = CodigoInterno;
            controleEntregaItem.UnidadeMedida = UnidadeMedida;
            controleEntregaItem.Localizacao = Localizacao;
            controleEntregaItem.Marca = Marca;

            // Hands the filled DTO on to the base implementation.
            base.AtualizarDto(ref controleEntregaItem);
        }
    }
}
