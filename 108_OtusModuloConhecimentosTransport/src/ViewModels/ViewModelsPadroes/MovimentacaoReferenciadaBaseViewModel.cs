/*
 * Edit models for a document referenced by a transport document, one per document model. An
 * abstract base holds the shared DTO, the PIN SUFRAMA and the expected delivery date. A model "01"
 * variant, described as NF Modelo 01/1A e Avulsa, adds series, issue date and tax totals, and a
 * model "55" variant for electronic invoices is keyed by access key. Each variant loads its fields
 * in ProjectedAsViewModel and writes them in AtualizarDto, calling the base last so the shared
 * fields and the Modelo code are written too. The electronic variant can also fill itself from a
 * loaded XML file or from a movement picked in another view.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.ConhecimentosTransporteEletronico.Services;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    /// <summary>
    /// ProjectedAsViewModel reads from the DTO stored at construction. AtualizarDto writes to
    /// whichever DTO is passed in, and that may be a different object.
    /// </summary>
    public abstract class MovimentacaoReferenciadaBaseViewModel : ViewModelValidationBase
    {
        protected MovimentacaoReferenciadaBaseViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto)
        {
            Dto = baseDto;
        }

        public ConhecimentoTransporteEletronicoNfeDto Dto { get; set; }

        public string PinSuframa
        {
            get { return GetProperty(() => PinSuframa); }
            set { SetProperty(() => PinSuframa, value); }
        }

        public DateTime DataPrevistaEntrega
        {
            get { return GetProperty(() => DataPrevistaEntrega); }
            set { SetProperty(() => DataPrevistaEntrega, value); }
        }

        public abstract string Modelo { get; }

        public abstract string ModeloToText { get; }

        public abstract string DescricaoListaToText { get; }

        public abstract bool IsOutros { get; }

        public virtual void ProjectedAsViewModel()
        {
            PinSuframa = Dto.PinSuframa;
            DataPrevistaEntrega = Dto.DataPrevistaEntrega;
        }

        public virtual void AtualizarDto<T>(ref T dto)
        {
            var dtoObj = dto as ConhecimentoTransporteEletronicoNfeDto;
            if (dtoObj.IsNull()) return;

            dtoObj.DataPrevistaEntrega = DataPrevistaEntrega;
            dtoObj.PinSuframa = PinSuframa;
            // Modelo comes from the subclass override, so the written DTO records which variant
            // produced it, "01" or "55".
            dtoObj.Modelo = Modelo;
        }
    }

    /// <summary>
    /// Variant for model "01". Series, number, issue date and CFOP carry Required validation, while
    /// the tax and weight totals are plain values.
    /// </summary>
    public class MovimentacaoReferenciadaNfAvulsaViewModel : MovimentacaoReferenciadaBaseViewModel
    {
        public MovimentacaoReferenciadaNfAvulsaViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto)
            : base(baseDto)
        {

        }

        public override string Modelo => "01";

        public override string ModeloToText => $"{Modelo} - NF Modelo 01/1A e Avulsa";

        /// <summary>
        /// For Numero 123 this reads "Número: 123 Data de emissão: " followed by the issue date as
        /// day/month/four-digit year.
        /// </summary>
        public override string DescricaoListaToText => $"Número: {Numero} Data de emissão: {DataEmissao:dd/MM/yyyy}";

        public override bool IsOutros => false;

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Série' é obrigatório!")]
        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório!")]
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Data de emissão' é obrigatório!")]
        public DateTime DataEmissao
        {
            get { return GetProperty(() => DataEmissao); }
            set { SetProperty(() => DataEmissao, value); }
        }

        public decimal ValorBaseCalculoIcms
        {
            get { return GetProperty(() => ValorBaseCalculoIcms); }
            set { SetProperty(() => ValorBaseCalculoIcms, value); }
        }

        public decimal ValorTotalIcms
        {
            get { return GetProperty(() => ValorTotalIcms); }
            set { SetProperty(() => ValorTotalIcms, value); }
        }

        public decimal ValorBaseCalculoIcmsSt
        {
            get { return GetProperty(() => ValorBaseCalculoIcmsSt); }
            set { SetProperty(() => ValorBaseCalculoIcmsSt, value); }
        }

        public decimal ValorTotalIcmsSt
        {
            get { return GetProperty(() => ValorTotalIcmsSt); }
            set { SetProperty(() => ValorTotalIcmsSt, value); }
        }

        public decimal ValorTotalProdutos
        {
            get { return GetProperty(() => ValorTotalProdutos); }
            set { SetProperty(() => ValorTotalProdutos, value); }
        }

        public decimal ValorTotalNota
        {
            get { return GetProperty(() => ValorTotalNota); }
            set { SetProperty(() => ValorTotalNota, value); }
        }

        public decimal PesoTotal
        {
            get { return GetProperty(() => PesoTotal); }
            set { SetProperty(() => PesoTotal, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP' é obrigatório!")]
        public int CfopPredominante
        {
            get { return GetProperty(() => CfopPredominante); }
            set { SetProperty(() => CfopPredominante, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Serie = Dto.Serie;
            Numero = Dto.Numero;
            DataEmissao = Dto.DataEmissao;
            ValorBaseCalculoIcms = Dto.ValorBaseCalculoIcms;
            ValorTotalIcms = Dto.ValorTotalIcms;
            ValorBaseCalculoIcmsSt = Dto.ValorBaseCalculoIcmsSt;
            ValorTotalIcmsSt = Dto.ValorTotalIcmsSt;
            ValorTotalProdutos = Dto.ValorTotalProdutos;
            ValorTotalNota = Dto.ValorTotalNota;
            CfopPredominante = Dto.CfopPredominante;
            PesoTotal = Dto.PesoTotal;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoObj = dto as ConhecimentoTransporteEletronicoNfeDto;
            if (dtoObj.IsNull()) return;

            dtoObj.Serie = Serie;
            dtoObj.Numero = Numero;
            dtoObj.DataEmissao = DataEmissao;
            dtoObj.ValorBaseCalculoIcms = ValorBaseCalculoIcms;
            dtoObj.ValorTotalIcms = ValorTotalIcms;
            dtoObj.ValorBaseCalculoIcmsSt = ValorBaseCalculoIcmsSt;
            dtoObj.ValorTotalIcmsSt = ValorTotalIcmsSt;
            dtoObj.ValorTotalProdutos = ValorTotalProdutos;
            dtoObj.ValorTotalNota = ValorTotalNota;
            dtoObj.CfopPredominante = CfopPredominante;
            dtoObj.PesoTotal = PesoTotal;
            // IsOutros is written here rather than in the base, so each variant sets it itself;
            // both variants shown write false.
            dtoObj.IsOutros = IsOutros;

            base.AtualizarDto(ref dtoObj);
        }
    }

    /// <summary>
    /// Variant for model "55". It keeps number, note value and weight alongside the access key, and
    /// its import command is created in the constructor.
    /// </summary>
    public class MovimentacaoReferenciadaNFeViewModel : MovimentacaoReferenciadaBaseViewModel
    {
        public MovimentacaoReferenciadaNFeViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto)
            : base(baseDto)
        {
            ImportarNfeCommand = new DelegateCommand(ImportarNfe);
        }

        /// <summary>
        /// Fills the form from an XML file obtained through CarregarXmlService. It only changes
        /// view-model properties, so the DTO is updated only when AtualizarDto runs later.
        /// </summary>
        private void ImportarNfe()
        {
            var service = new CarregarXmlService();
            var xml = service.Carregar(null);
            // A null result leaves the form as it was.
            if (!xml.IsNotNull()) return;

            Numero = xml.NFe.InfNFe.Ide.nNF;
            // The access key is taken from the infNFe Id attribute after ApenasNumeros is applied
            // to it.
            ChaveAcesso = xml.NFe.InfNFe.Id.ApenasNumeros();
            ValorTotalNota = xml.NFe.InfNFe.Total.ICMSTot.vNF;
            // Gross weight is summed over all transport volumes, so 10.5 and 4.5 give 15. With no
            // transport or volume data the total is 0.
            PesoTotal = xml.NFe.InfNFe.Transp?.Vol?.Sum(x => x.pesoB) ?? 0;
            // A missing recipient gives an empty PIN rather than null.
            PinSuframa = xml.NFe.InfNFe.Dest?.ISUF ?? string.Empty;
        }

        public override string Modelo => "55";

        public override string ModeloToText => $"{Modelo} - Nota fiscal eletrônica";

        public override string DescricaoListaToText => $"Chave de acesso: {ChaveAcesso}";

        public override bool IsOutros => false;

        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Chave de acesso' é obrigatório!")]
        public string ChaveAcesso
        {
            get { return GetProperty(() => ChaveAcesso); }
            set { SetProperty(() => ChaveAcesso, value); }
        }

        public decimal ValorTotalNota
        {
            get { return GetProperty(() => ValorTotalNota); }
            set { SetProperty(() => ValorTotalNota, value); }
        }

        public decimal PesoTotal
        {
            get { return GetProperty(() => PesoTotal); }
            set { SetProperty(() => PesoTotal, value); }
        }

        /// <summary>
        /// A new selection parameter is built on every read. It names the list view to pick from
        /// and copies the chosen movement's number, access key, total and weight. The choice is
        /// accepted only when the movement is an outgoing one whose situation code equals 2;
        /// otherwise the message asking for a concluded NF-e is shown, centred.
        /// </summary>
        public ISelecaoCommandParameter NFeCommandParameter => new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoSaidaListaView", nfe =>
            {
                Numero = nfe.Numero;
                ChaveAcesso = nfe.ChaveAcesso;
                ValorTotalNota = nfe.Total;
                // The ?? binds before ?:, so the test is whether the converted movement has any
                // volumes. If it does, their PesoBruto values are summed (3 and 2 give 5). If not,
                // its TotalPesoBruto is used, falling back to the movement's own PesoBruto when
                // the conversion or that total yields null.
                PesoTotal = nfe.To<MovimentacaoDto>()?.Volumes?.Any() ?? false
                    ? nfe.To<MovimentacaoDto>()?.Volumes?.Sum(x => x.PesoBruto) ?? 0
                    : nfe.To<MovimentacaoDto>()?.TotalPesoBruto ?? nfe.PesoBruto;
            }, new ValidateParameter<MovimentacaoBaseDto>(x => x.Tipo == TipoMovimentacao.Saida && x.Situacao.Codigo.Equals(2), "Informe uma NF-e concluída!", HorizontalAlignment.Center));

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;
            ChaveAcesso = Dto.ChaveAcesso;
            PesoTotal = Dto.PesoTotal;
            ValorTotalNota = Dto.ValorTotalNota;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoObj = dto as ConhecimentoTransporteEletronicoNfeDto;
            if (dtoObj.IsNull()) return;

            dtoObj.Numero = Numero;
            dtoObj.ChaveAcesso = ChaveAcesso;
            dtoObj.PesoTotal = PesoTotal;
            dtoObj.ValorTotalNota = ValorTotalNota;
            // Writes the key fields and IsOutros as false; the base then writes the PIN, the
            // expected date and model "55".
            dtoObj.IsOutros = IsOutros;

            base.AtualizarDto(ref dtoObj);
        }

        public ICommand ImportarNfeCommand { get; set; }
    }
}
