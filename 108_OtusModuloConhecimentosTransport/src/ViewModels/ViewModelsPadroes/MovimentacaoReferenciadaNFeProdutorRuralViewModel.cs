/*
 * Fills the fields of a referenced rural producer note in one of two ways and keeps a summary text
 * in MovimentacaoToText. ImportarNfeCommand runs ImportarNfe, which reads the values from a loaded
 * NF-e XML. NFeProdutorRuralCommandParameter drives a selection list, and the chosen movement is
 * assigned to MovimentacaoDto, whose setter then runs Preencher to copy the same inherited fields
 * from that movement. ProjectedAsViewModel rebuilds the summary after the base projection, but
 * only when a number is present.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.ConhecimentosTransporteEletronico.Services;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class MovimentacaoReferenciadaNFeProdutorRuralViewModel : MovimentacaoReferenciadaNfAvulsaViewModel
    {
        public MovimentacaoReferenciadaNFeProdutorRuralViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto)
            : base(baseDto)
        {
            // The command is created in the constructor, so it exists before any projection runs.
            ImportarNfeCommand = new DelegateCommand(ImportarNfe);
        }

        private void ImportarNfe()
        {
            // The service is called with a null argument and the result is tested before use; when
            // IsNotNull reports no document, the method returns and the current fields stay
            // unchanged.
            NFeProc xMLCIAP = new CarregarXmlService().Carregar(null);
            if (!xMLCIAP.IsNotNull()) return;

            Serie = xMLCIAP.NFe.InfNFe.Ide.serie.ToString();
            Numero = xMLCIAP.NFe.InfNFe.Ide.nNF;
            DataEmissao = xMLCIAP.NFe.InfNFe.Ide.dhEmi;
            ValorBaseCalculoIcms = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vBC;
            ValorTotalIcms = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vICMS;
            ValorBaseCalculoIcmsSt = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vBCST;
            ValorTotalIcmsSt = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vST;
            ValorTotalProdutos = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vProd;
            ValorTotalNota = xMLCIAP.NFe.InfNFe.Total.ICMSTot.vNF;
            // The CFOP comes from the item with the largest product value; for example, with items
            // of vProd 100 and 250, the CFOP of the 250 item is used.
            CfopPredominante = xMLCIAP.NFe.InfNFe.Det.MaxBy(a => a.Prod.vProd).Prod.CFOP;
            // Gross weight is summed over all transport volumes, so volumes of 10.5 and 4 give
            // 14.5; the null-conditional chain turns a missing InfNFe, Transp or Vol into 0.
            PesoTotal = xMLCIAP.NFe.InfNFe?.Transp?.Vol?.Sum(x => x.pesoB) ?? 0;
            MovimentacaoToText = $"Número da nota: {Numero} Série: {Serie}";
        }

        /// <summary>
        /// A new parameter is built on every read. It opens "MovimentacaoEntradaListaView" and
        /// accepts only EntradaNfAvulsa movements whose nature of operation is based on
        /// ReceitaRural and whose situation code equals Concluida; any other choice shows the
        /// centred message. The accepted item goes through "as MovimentacaoDto", so an item of
        /// another class sets null.
        /// </summary>
        public ISelecaoCommandParameter NFeProdutorRuralCommandParameter => new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoEntradaListaView",
          nfe => MovimentacaoDto = nfe as MovimentacaoDto,
          new ValidateParameter<MovimentacaoBaseDto>(x => x.Tipo == TipoMovimentacao.EntradaNfAvulsa &&
                                                         (x.To<MovimentacaoDto>().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.ReceitaRural) &&
                                                         x.Situacao.Codigo.Equals((int)SituacaoMovimentacao.Concluida)), "Informe uma NF-e de produtor rural concluída!", HorizontalAlignment.Center);

        public MovimentacaoDto MovimentacaoDto
        {
            get => GetProperty(() => MovimentacaoDto);
            // The SetProperty callback runs Preencher after the value changes, so assigning a
            // movement fills the fields at once; assigning the same instance again does not refill
            // them.
            set => SetProperty(() => MovimentacaoDto, value, Preencher);
        }

        private void Preencher()
        {
            Serie = MovimentacaoDto.Serie;
            Numero = MovimentacaoDto.Numero;
            DataEmissao = MovimentacaoDto.DataHoraEmissao;
            ValorBaseCalculoIcms = MovimentacaoDto.TotalBaseCalculoIcms;
            ValorTotalIcms = MovimentacaoDto.TotalIcms;
            ValorBaseCalculoIcmsSt = MovimentacaoDto.TotalBaseCalculoSubstituicaoTributaria;
            ValorTotalIcmsSt = MovimentacaoDto.TotalSubstituicaoTributaria;
            ValorTotalProdutos = MovimentacaoDto.TotalProdutos;
            ValorTotalNota = MovimentacaoDto.Total;
            // This path differs from the XML import: the CFOP comes from the item with the highest
            // TotalBruto, and the weight sums each product's PesoLiquido rather than the volumes'
            // gross weight.
            CfopPredominante = MovimentacaoDto.Itens.MaxBy(a => a.TotalBruto).OperacaoFiscal.Cfop.Codigo;
            PesoTotal = MovimentacaoDto.Itens.Sum(a => a.ProdutoServico.Produto.PesoLiquido);
            MovimentacaoToText = $"Número da nota: {Numero} Série: {Serie}";
        }

        public override string Modelo => "04";
        public override string ModeloToText => $"{Modelo} - Produtor Rural";

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // When Numero is 0 or negative, the summary is left as it was instead of showing an
            // empty note number.
            if (Numero > 0)
            {
                MovimentacaoToText = $"Número da nota: {Numero} Série: {Serie}";
            }
        }

        public string MovimentacaoToText
        {
            get => GetProperty(() => MovimentacaoToText);
            set => SetProperty(() => MovimentacaoToText, value);
        }

        public ICommand ImportarNfeCommand { get; set; }
    }
}
