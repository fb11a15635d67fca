/*
 * Edits the bank and Pix details of a PagamentoMdfeDto. ProjectedAsViewModel copies the DTO fields
 * into bindable properties and resolves the bank from its code. AtualizarDto copies the fields
 * back and keeps only the bank's code. The bank is chosen through a selection command parameter
 * whose callback sets Banco, and Banco's setter refreshes the derived BancoToText, which carries
 * the required-field rule.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class InformacoesBancariasViewModel : ViewModelDtoBase<PagamentoMdfeDto>
    {
        public InformacoesBancariasViewModel(PagamentoMdfeDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Each read builds a new parameter that opens "BancoListaView" and stores the chosen
        /// BancoDto in Banco.
        /// </summary>
        public ISelecaoCommandParameter PesquisarBancoCommandParameter => new SelecaoCommandParameter<BancoDto>("BancoListaView", dto => { Banco = dto; }, true);

        public BancoDto Banco
        {
            get { return GetProperty(() => Banco); }
            // Also raises a change for BancoToText, because that text is computed from Banco and
            // has no setter of its own.
            set { SetProperty(() => Banco, value, () => { RaisePropertyChanged(() => BancoToText); }); }
        }

        /// <summary>
        /// The bank is validated through this text, so a null Banco, or one whose ToText is null,
        /// counts as missing.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Banco' é obrigatório.")]
        public string BancoToText => Banco?.ToText;

        [Required(ErrorMessage = "O campo 'CNPJ' é obrigatório.")]
        public string Cnpj
        {
            get { return GetProperty(() => Cnpj); }
            set { SetProperty(() => Cnpj, value); }
        }

        [Required(ErrorMessage = "O campo 'Agência' é obrigatório.")]
        public string Agencia
        {
            get { return GetProperty(() => Agencia); }
            set { SetProperty(() => Agencia, value); }
        }

        public string IdentificadorMeioPagamento
        {
            get { return GetProperty(() => IdentificadorMeioPagamento); }
            set { SetProperty(() => IdentificadorMeioPagamento, value); }
        }

        public string ChavePix
        {
            get { return GetProperty(() => ChavePix); }
            set { SetProperty(() => ChavePix, value); }
        }

        public string IdentificadorPix
        {
            get { return GetProperty(() => IdentificadorPix); }
            set { SetProperty(() => IdentificadorPix, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // An empty Agencia in the DTO is taken as no bank data and gives a BancoDtoNull
            // instead of a lookup. Otherwise the bank is found by CodigoBanco and projected to a
            // BancoDto.
            Banco = string.IsNullOrEmpty(Dto.Agencia) ? (new BancoDtoNull() as BancoDto) : BancoProjection.ProjectedAsDto(BancoValueObjectService.ObterBancoPorCodigo(Dto.CodigoBanco));
            Cnpj = Dto.CnpjIPEF;
            Agencia = Dto.Agencia;
            IdentificadorMeioPagamento = Dto.IdentificadorMeioPagamento;
            ChavePix = Dto.ChavePix;
            IdentificadorPix = Dto.IdentificadorPix;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pagamento = (dto as PagamentoMdfeDto);
            // Only the bank's code goes to the DTO, and Banco must not be null here. After
            // projection it is at least a BancoDtoNull.
            pagamento.CodigoBanco = Banco.Codigo;
            pagamento.Agencia = Agencia;
            pagamento.CnpjIPEF = Cnpj;
            pagamento.IdentificadorMeioPagamento = IdentificadorMeioPagamento;
            pagamento.ChavePix = ChavePix;
            pagamento.IdentificadorPix = IdentificadorPix;
            base.AtualizarDto(ref pagamento);
        }
    }
}
