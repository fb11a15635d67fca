/*
 * Models an outgoing electronic invoice stored as a MongoDB document. The constructor hands the
 * fields shared with other invoices to the NotaFiscalEletronica base. It then keeps the
 * sale-specific data itself: technician, agreement party, seller, price table, delivery and pickup
 * data, and the government-sale fields. It also registers the seller's and technician's name words
 * as search information. IniciarFactory later copies these values back into a MovimentacaoFactory,
 * on top of what the base factory already holds.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.IndicadoresLocalOperacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    /// <summary>
    /// Representa uma nota fiscal eletronica de saida.
    /// </summary>
    public class NotaFiscalEletronicaSaida : NotaFiscalEletronica, IMovimentacaoSaida, ITipoMovimento, IMovimentacaoTecnico, IMovimentacaoVendedor,
        IMovimentacaoTabelaPreco, IMovimentacaoConvenio, IMovimentacaoPedidoMobile, IMovimentacaoPagamento, IMovimentacaoItensPagamentos
    {
        /// <summary>
        /// Most arguments go straight to the base constructor. The base runs before this body, so
        /// by the time the body runs the inherited state such as Troco and PagamentoRecebimento is
        /// already set. Omitting ativo, versao and id gives an active record with a default version
        /// and an empty ObjectId. The two external order ids default to null.
        /// </summary>
        public NotaFiscalEletronicaSaida(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario,
            ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, bool utilizouCashback, decimal valorCashbackUtilizado,
            string serie, Recebimento recebimento, DateTime dataHoraEntradaSaida, string dadosAdicionais,
            PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, OrientacaoDanfe orientacaoDanfe, IndicadorPresencaComprador indicadorPresencaComprador,
            string ieSubstitutoTributario, IEnumerable<string> listaCpfCnpjAutorizacaoObterXmlDaNfe, FinalidadeEmissaoNFe finalidadeEmissaoNfe,
            IEnumerable<IDocumentoFiscalReferenciado> documentosFiscaisReferenciados, INaturezaOperacao naturezaOperacao,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, PessoaHistorico tecnico, PessoaHistorico convenio,
            PessoaHistorico vendedor, TabelaPreco tabelaPreco, string observacaoDocumentoImportado, string observacaoInteresseFisco,
            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas, ObjectId sequenciaMovimentacaoReferencia, string md5,
            DateTime dataHoraPerdaSngpc, DadosEntrega dadosEntrega, DadosRetirada dadosRetirada, bool origemMobile, bool origemPedirMenu,
            IntermediadorTransacao intermediadorTransacao, IEnumerable<Autorizacao> autorizacoes, DadosAgropecuarios dadosAgropecuarios,
            bool gerarRegistroAjusteEInformacaoValores, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito,
            bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota,
            TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, bool isEmitidaPdv, DateTime dataPrevisaoEntrega,
            string idPedidoMobile, string chaveAcessoDocumentoAnteriorGovernamental, decimal troco, IEnumerable<ItemPagamento> itensPagamentos,
            IndicadorLocalOperacao indicadorLocalOperacao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId),
            string idPedidoMercadoLivre = null, string idPedidoShopee = null)
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao,
                utilizouCashback, valorCashbackUtilizado, serie, recebimento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes, orientacaoDanfe,
                indicadorPresencaComprador, ieSubstitutoTributario, listaCpfCnpjAutorizacaoObterXmlDaNfe, finalidadeEmissaoNfe, documentosFiscaisReferenciados, naturezaOperacao,
                indicadorOperacaoConsumidorFinal, observacaoDocumentoImportado, observacaoInteresseFisco, movimentacoesReferenciadas, sequenciaMovimentacaoReferencia, md5,
                intermediadorTransacao, autorizacoes, gerarRegistroAjusteEInformacaoValores, tipoNotaCredito, tipoNotaDebito, dataPrevisaoEntrega, troco, itensPagamentos,
                indicadorLocalOperacao, dadosAgropecuarios, ativo, versao, id, idPedidoMercadoLivre, idPedidoShopee)
        {
            // OrigemMobile and OrigemPedirMenu are not declared in this class. They are assigned
            // here and not passed to the base constructor.
            OrigemMobile = origemMobile;
            Tecnico = tecnico;
            Convenio = convenio;
            Vendedor = vendedor;
            TabelaPreco = tabelaPreco;
            DataHoraPerdaSngpc = dataHoraPerdaSngpc;
            DadosEntrega = dadosEntrega;
            DadosRetirada = dadosRetirada;
            OrigemPedirMenu = origemPedirMenu;
            VendaOrgaoGovernamental = vendaOrgaoGovernamental;
            OrgaoGovernamental = orgaoGovernamental;
            ChaveAcessoDocumentoAnteriorGovernamental = chaveAcessoDocumentoAnteriorGovernamental;
            PercentualReducaoAliquota = percentualReducaoAliquota;
            TipoOperacaoEnteGovernamental = tipoOperacaoEnteGovernamental;
            IsEmitidaPdv = isEmitidaPdv;
            IdPedidoMobile = idPedidoMobile;
            // Split() with no arguments breaks on whitespace, so a seller named "Ana Maria"
            // contributes ["Ana", "Maria"]. When Vendedor is null the whole expression is null and
            // null is passed on. A non-null Vendedor with a null Nome throws
            // NullReferenceException.
            AdicionarInformacaoPesquisa(Vendedor?.Nome.Split());
            // Same handling as the seller line above, applied to the technician's name. It runs
            // after the seller's words are added.
            AdicionarInformacaoPesquisa(Tecnico?.Nome.Split());
            // Assigned after the base constructor has run, so this is the sequence that Pagamentos
            // and the factory see.
            ItensPagamentos = itensPagamentos;
        }

        /// <summary>
        /// Creates an instance with every property at its default value. No search information is
        /// added, and Tipo still reports Saida.
        /// </summary>
        public NotaFiscalEletronicaSaida()
        {
        }

        /// <summary>
        /// Tipo da movimentação é obrigatorio, herdado da interface IMovimentacao.
        /// </summary>
        public override TipoMovimentacao Tipo => TipoMovimentacao.Saida;

        /// <summary>
        /// Propriedade da referencia para o tecnico.
        /// </summary>
        public virtual PessoaHistorico Tecnico { get; protected set; }

        /// <summary>
        /// Propriedade da referencia para pessoa convenio.
        /// </summary>
        public virtual PessoaHistorico Convenio { get; protected set; }

        /// <summary>
        /// Propriedade da referencia para pessoa vendedor.
        /// </summary>
        public virtual PessoaHistorico Vendedor { get; protected set; }

        /// <summary>
        /// Propriedade da referencia para TabelaPreco.
        /// </summary>
        public virtual TabelaPreco TabelaPreco { get; protected set; }

        /// <summary>
        /// Propriedade para data/hora da perda do sngpc.
        /// </summary>
        public virtual DateTime DataHoraPerdaSngpc { get; protected set; }

        /// <summary>
        /// Propriedade para os dados da entrega.
        /// </summary>
        public virtual DadosEntrega DadosEntrega { get; protected set; }

        /// <summary>
        /// Propriedade para os dados da retirada.
        /// </summary>
        public virtual DadosRetirada DadosRetirada { get; protected set; }
        
        /// <summary>
        /// Propriedade para rastrear se nota ou pedido de vendas originaram da venda para orgaos governamentais
        /// </summary>
        public virtual bool VendaOrgaoGovernamental { get; protected set; }

        /// <summary>
        /// Referencia a qual ente governamental esta destinada esta nota/pedido
        /// </summary>
        [BsonDefaultValue(OrgaoGovernamental.Nenhum)]
        public virtual OrgaoGovernamental OrgaoGovernamental { get; protected set; }

        /// <summary>
        /// Stored exactly as received from the constructor, with no range check. IniciarFactory
        /// forwards it to the factory.
        /// </summary>
        public virtual decimal PercentualReducaoAliquota { get; protected set; }

        /// <summary>
        /// When a stored document lacks this field, BsonDefaultValue makes it read back as Nenhum
        /// instead of the enum's zero value. OrgaoGovernamental above works the same way.
        /// </summary>
        [BsonDefaultValue(TipoOperacaoEnteGovernamental.Nenhum)]
        public virtual TipoOperacaoEnteGovernamental TipoOperacaoEnteGovernamental { get; protected set; }

        /// <summary>
        /// Kept as the raw string given to the constructor. IniciarFactory forwards it unchanged.
        /// </summary>
        public virtual string ChaveAcessoDocumentoAnteriorGovernamental { get; protected set; }

        /// <summary>
        /// Set only through the constructor. The protected setter limits later changes to this
        /// class and its subclasses.
        /// </summary>
        public virtual bool IsEmitidaPdv { get; protected set; }

        [Index("IdPedidoMobile")]
        public virtual string IdPedidoMobile { get; protected set; }

        /// <summary>
        /// True whenever IdPedidoMobile is neither null nor empty. For example, null or "" gives
        /// false, while "123" gives true, and so does a single space.
        /// </summary>
        public virtual bool IsVendaMobile => !string.IsNullOrEmpty(IdPedidoMobile);

        public virtual int NumeroPdvScanntech { get; protected set; }

        /// <summary>
        /// The base call runs first and returns a factory already holding the shared invoice data.
        /// Each Setar call returns the factory, so the chain layers this sale's values on top.
        /// Troco and ItensPagamentos are read from properties filled during construction.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario)
                .SetarTecnico(Tecnico)
                .SetarConvenio(Convenio)
                .SetarVendedor(Vendedor)
                .SetarTabelaPreco(TabelaPreco)
                .SetarDataHoraPerdaSngpc(DataHoraPerdaSngpc)
                .SetarDadosEntrega(DadosEntrega)
                .SetarVendaOrgaoGovernamental(VendaOrgaoGovernamental)
                .SetarPercentualReducaoAliquota(PercentualReducaoAliquota)
                .SetarOrgaoGovernamental(OrgaoGovernamental)
                .SetarItensPagamentos(ItensPagamentos)
                .SetarTroco(Troco)
                .SetarChaveAcessoDocumentoAnteriorGovernamental(ChaveAcessoDocumentoAnteriorGovernamental)
                .SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental);
        }

        /// <summary>
        /// Returns the same sequence object as ItensPagamentos, not a copy. Changes made through a
        /// mutable collection behind it show up in both.
        /// </summary>
        public virtual IEnumerable<ItemPagamento> Pagamentos => ItensPagamentos;

        /// <summary>
        /// Replaces the inherited PagamentoRecebimento with the given value, with no null check. A
        /// null argument therefore clears it.
        /// </summary>
        public virtual void AtualizarRecebimento(IPagamentoRecebimento pagamentoRecebimento)
        {
            PagamentoRecebimento = pagamentoRecebimento;
        }

        /// <summary>
        /// Returns the change amount that the constructor passed to the base as troco, without
        /// recalculating it from the payment items.
        /// </summary>
        public virtual decimal ObterValorTroco()
        {
            return Troco;
        }
    }
}
