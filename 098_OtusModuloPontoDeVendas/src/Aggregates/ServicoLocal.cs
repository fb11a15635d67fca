/*
 * Service line item for the point of sale, carrying municipal tax data (ISS tax type, rate, fiscal
 * operation, activity and municipal tax codes) and the service image. One constructor rebuilds the
 * item from a saved ItemDto and takes the ISS and fiscal operation from that DTO. The other builds
 * it from the company record's municipal taxation. Vender checks configuration, may ask the user
 * to confirm, and then hands a service fiscal-document item to the document panel found through
 * the selector.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MongoDB.Bson.Serialization.Attributes;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ServicoLocal : ProdutoServicoLocal
    {
        public ServicoLocal(ItemDto itemDto, ServicoEmpresa servicoEmpresa) : base(itemDto, servicoEmpresa)
        {
            Tributacao = servicoEmpresa.TributacaoMunicipal.Iss.CstIss.Tipo;
            // The rate is read only when the ISS converts to IISSNormal. For any other ISS form it
            // is zero.
            PercentualAliquota = servicoEmpresa.TributacaoMunicipal.Iss.To<IISSNormal>()?.Percentual ?? decimal.Zero;
            OperacaoFiscal = OperacaoFiscalProjection.Morfar(itemDto.OperacaoFiscal);
            // The ISS is rebuilt from the DTO using the fiscal operation's id, so
            // itemDto.OperacaoFiscal must not be null.
            Iss = TributacaoMunicipalProjection.MorfarCalculadoSistema(itemDto.Iss, itemDto.OperacaoFiscal.Id);
            CodigoTributacaoMunicipio = itemDto.CodigoTributacaoMunicipio;
            Imagem = servicoEmpresa.Servico.Imagem;
        }

        public ServicoLocal(Seletor<IPainel> seletor, ServicoEmpresa servicoEmpresa, string informacao) : base(seletor, informacao, servicoEmpresa, null)
        {
            Imagem = servicoEmpresa.Servico.Imagem;
            Tributacao = servicoEmpresa.TributacaoMunicipal.Iss.CstIss.Tipo;
            PercentualAliquota = servicoEmpresa.TributacaoMunicipal.Iss.To<IISSNormal>()?.Percentual ?? decimal.Zero;
            OperacaoFiscal = servicoEmpresa.TributacaoMunicipal.Iss.OperacaoFiscal;
            Iss = servicoEmpresa.TributacaoMunicipal.Iss;
            // CodigoAtividade is filled only in this constructor. Items rebuilt from an ItemDto
            // leave it at its default.
            CodigoAtividade = servicoEmpresa.ProdutoServico.To<Servico>().CodigoAtividade;
            CodigoTributacaoMunicipio = servicoEmpresa.CodigoTributacaoMunicipio;
        }

        public IISS Iss { get; protected set; }

        /// <summary>
        /// Excluded from MongoDB serialization, so an item that is stored and reloaded has no
        /// image.
        /// </summary>
        [BsonIgnore]
        public byte[] Imagem { get; protected set; }

        public CodigoAtividade CodigoAtividade { get; protected set; }

        public string CodigoTributacaoMunicipio { get; protected set; }

        public override void Vender(decimal quantidade, bool capturouPeso = false)
        {
            try
            {
                // Services can be sold only when conjugated fiscal documents are enabled.
                // Otherwise the user is told to choose a product and nothing is added.
                if (!ConfiguracaoDto.Saida.EmiteDocumentoFiscalConjugado.Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma("Selecione um cadastro do tipo 'Produto' vendável!", false, HorizontalAlignment.Center);
                    return;
                }

                // Quantidade is set before the alert check, so it keeps the new value even if the
                // user then declines.
                Quantidade = quantidade;

                // The alert fires at or above the configured threshold. For example, with a
                // threshold of 10, a quantity of 10 prompts, and answering No stops the sale.
                if (ConfiguracaoDto.Saida.AlertarUsuarioAcimaQuantidadeEstipulada.Valor &&
                    Quantidade >= ConfiguracaoDto.Saida.QuantidadeEstipuladaAlertar.Valor &&
                    DialogoFactory.MostrarDialogoSimNao("Quantidade elevada. Continuar?", false, 0, HorizontalAlignment.Center) == MessageBoxResult.No)
                {
                    return;
                }

                Seletor.Get<PainelDocumentoFiscal>().Vender(CriarItemDocumentoFiscal());
            }
            catch (System.Exception ex)
            {
                // Any failure is shown to the user instead of propagating to the caller.
                HelperException.ShowLastException(ex);
            }
        }

        protected override ItemDocumentoFiscal CriarItemDocumentoFiscal()
        {
            // Converts the generic base item into the service-specific item type.
            return base.CriarItemDocumentoFiscal().To<ItemDocumentoFiscalServico>();
        }
    }
}
