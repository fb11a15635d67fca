using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ArquivoNFe.Model.Parser;
using MelriRa.Infrastructure.Crosscutting.DFe.NFe.Model;
using MelriRa.Infrastructure.Crosscutting.DFe.NFe.Model.Response;
using MelriRa.Infrastructure.Crosscutting.DTO.ConfiguracoesFormulariosTresProdutosPadroesDTO;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Files;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.DFe.NFe.Model.Fiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.VendasVO.Rastreabilidade;
using MelriRa.Infrastructure.Crosscutting.Report.DocumentoAuxiliar.SubReports;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NotasFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.VendasVO.Itens.Abastecimento;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
    }
}
