/*
 * Turns a mobile order into an NFC-e consumer invoice. PreencherDependencias must run first. It
 * stores the repositories, company, user and cash register number, and loads configuration when
 * none is given. It then resolves the client and the two indicators, and finally lets each item
 * fill its own dependencies from price tables and products loaded in batches.
 * CriarNotaFiscalConsumidorEletronica then reads that stored state to find the NFC-e sequence,
 * build payments, items and freight, and assemble the document through MovimentacaoFactory.
 * TributarComoNaoContribuinte also reads the client and indicators set during
 * PreencherDependencias.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using NotaFiscalConsumidorEletronica = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalConsumidorEletronica;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        /// <summary>
        /// True only when the buyer is present in person, the operation is for a final consumer,
        /// and the client is classified as neither kind of rural producer. Cliente must already be
        /// resolved, because its classification is read once the first two checks pass.
        /// </summary>
        public virtual bool TributarComoNaoContribuinte
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.IndicadorPresencaComprador is Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.OperacaoPresencial
                    && this.IndicadorOperacaoConsumidorFinal is ConsumidorFinal
                    && !(this.Cliente.Classificacao is ProdutorRuralPessoaFisica)
                    && !(this.Cliente.Classificacao is ProdutorRuralPessoaJuridica);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoMobile PreencherDependencias(IObjetoRepositoryRead objetoRepositoryRead,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
            IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead,
            Emitente empresa,
            string nomeUsuario,
            int numeroCaixa,
            TipoMovimentacao tipoMovimentacao,
            Configuracao configuracao = null)
        {
            this.ObjetoRepositoryRead = objetoRepositoryRead;
            this.FormaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            this.TabelaPrecoRepositoryRead = tabelaRepositoryRead;
            this.ConfiguracaoRepositoryRead = configuracaoRepositoryRead;
            this.ConfiguracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            // A configuration passed by the caller takes precedence. Otherwise it is loaded by the
            // company id as a string, so empresa must not be null.
            this.Configuracao = configuracao ?? configuracaoRepositoryRead.Get(empresa.Id.ToString());
            this.PessoaRepositoryRead = pessoaRepositoryRead;
            this.SequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            this.SequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            this.ProdutoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            this.AbastecimentoRepositoryRead = abastecimentoRepositoryRead;
            this.OperacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            this.ContaRepositoryRead = contaRepositoryRead;
            this.RelacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
            this.Empresa = empresa;
            this.NomeUsuario = nomeUsuario;
            this.NumeroCaixa = numeroCaixa;

            // Order matters here. Empresa must be set before ObterCliente, which copies its UF.
            // Cliente must be set before ObterIndicadorOperacaoConsumidorFinal, whose default
            // branch reads the client's own indicator.
            this.Cliente = ObterCliente();
            this.IndicadorOperacaoConsumidorFinal = ObterIndicadorOperacaoConsumidorFinal(tipoMovimentacao);
            this.IndicadorPresencaComprador = ObterIndicadorPresencaComprador(tipoMovimentacao);

            // Items are filled last because each item's PreencherDependencias receives this order
            // with client, indicators and repositories already in place.
            PreencherDependenciasItens();

            return this;
        }

        /// <summary>
        /// When the order names a person, that record is returned unchanged. Otherwise the default
        /// consumer record is loaded and cast to Consumidor. It then takes the order's client name
        /// and number when these are non-empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Pessoa ObterCliente()
        {
            Consumidor pessoa;

            if (this.PessoaId.IsNullOrDefault())
                pessoa = this.PessoaRepositoryRead.GetById(Consumidor.Padrao.Id) as Consumidor;
            else
                return this.PessoaRepositoryRead.GetById(this.PessoaId);

            if (!this.NomeCliente.IsNullOrEmpty())
                pessoa.NomeRazaoSocial = this.NomeCliente;

            if (!this.NumeroClifor.IsNullOrEmpty())
                pessoa.Numero = this.NumeroClifor;

            // The default consumer always gets the company's UF, whatever the stored record held.
            pessoa.Uf = this.Empresa.Endereco.Uf;

            return pessoa;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IndicadorOperacaoConsumidorFinal ObterIndicadorOperacaoConsumidorFinal(TipoMovimentacao tipoMovimentacao)
        {
            // The three NFC-e types always yield ConsumidorFinal. Every other type, including the
            // two ECF cases listed, falls through to the default rules.
            switch (tipoMovimentacao)
            {
                case TipoMovimentacao.NFCe:
                case TipoMovimentacao.NFCeFaturamento:
                case TipoMovimentacao.NFCeFaturamentoComSenhaReceita:
                    return new ConsumidorFinal();
                case TipoMovimentacao.ECFDepositoSaqueCaixa:
                case TipoMovimentacao.ECFCreditoCartao:
                default:
                    // The order flag forces ConsumidorFinal. Otherwise the client's own indicator
                    // is used, with ConsumidorFinal when the client has none.
                    if (this.NaoDefineIndicadorOperacaoConsumidorFinal)
                        return new ConsumidorFinal();
                    return this.Cliente.IndicadorOperacaoConsumidorFinal ?? new ConsumidorFinal();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IndicadorPresencaComprador ObterIndicadorPresencaComprador(TipoMovimentacao tipoMovimentacao)
        {
            // The two pre-sale types and card credit take the company's default presence
            // indicator, cast to the domain type. Every other type is treated as an in-person
            // operation.
            if ((tipoMovimentacao == TipoMovimentacao.ECFPreVenda) ||
                (tipoMovimentacao == TipoMovimentacao.NFCePreVenda) ||
                (tipoMovimentacao == TipoMovimentacao.ECFCreditoCartao))
                return (IndicadorPresencaComprador)ObterIndicadorPresencaCompradorPadrao(this.Empresa);
            else
                return new Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.OperacaoPresencial();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PreencherDependenciasItens()
        {
            // Price table ids are collected only from PedidoItemMobile items and fetched in a
            // single query.
            IEnumerable<ObjectId> tabelasPrecoPadrao = this.Itens.OfType<PedidoItemMobile>().Select(x => x.TabelaPrecoPadrao.ToObjectId());
            var tabelasPreco = this.TabelaPrecoRepositoryRead.GetIn(x => x.Id, tabelasPrecoPadrao);

            // Product ids come from two sources: items that carry one directly, and restaurant
            // items that list related products.
            IEnumerable<ObjectId> produtosServicoEmpresaItensObjectId = this.Itens
                .OfType<IPedidoItemProdutoServicoEmpresaMobile>().Select(x => x.ProdutoServicoEmpresaId);
            IEnumerable<ObjectId> produtosServicoEmpresaRestauranteObjectId = this.Itens
                .OfType<PedidoItemRestauranteMobile>().SelectMany(x => x.ProdutosServicoEmpresaRelacionados);
            // Union merges both lists so each product id is requested once from the repository.
            IEnumerable<ObjectId> produtosServicoEmpresaObjectId = produtosServicoEmpresaItensObjectId
                .Union(produtosServicoEmpresaRestauranteObjectId)
                .Distinct();

            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa = Enumerable.Empty<ProdutoServicoEmpresa>();

            // The product query runs only if the directly carrying items yield at least one id.
            // Otherwise every item receives an empty product sequence.
            if (produtosServicoEmpresaItensObjectId.Any())
                produtosServicosEmpresa = this.ProdutoServicoEmpresaRepositoryRead.AggregateInSync(produtosServicoEmpresaObjectId);

            // Each item returns itself after filling its dependencies from the shared batch
            // results, and the item list is replaced by those returned items.
            this.Itens = this.Itens.Select(x => x.PreencherDependencias(this, produtosServicosEmpresa, tabelasPreco)).ToListEmptyWhenNull<IPedidoItemMobile>();
        }

        /// <summary>
        /// Relies on PreencherDependencias having run, since it uses the stored configuration,
        /// repositories, client and company. It throws if the configured NFC-e sequence is missing
        /// or is not a SequenciaNFCe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotaFiscalConsumidorEletronica CriarNotaFiscalConsumidorEletronica()
        {
            var sequenciaMovimentacao = this.SequenciaMovimentacaoRepositoryRead
                .GetOneBy(x => x.Id, this.Configuracao.ConfiguracaoNFCe.SequenciaNFCe.ToObjectId()) as SequenciaNFCe;

            if (sequenciaMovimentacao == null)
                throw new Exception("Sequência de movimentação para NFC-e não definida.");

            // The payment items are built first because the receipt is created from them. The same
            // list is later passed to SetarItensPagamentos.
            var itensPagamento = ObterItensPagamento();
            var recebimento = CriarRecebimento(itensPagamento);
            var itens = ObterItens(TipoMovimentacao.NFCe);

            var codigoModalidadeFrete = this.ModalidadeFrete == 9 && this.ValorFrete.Equals(decimal.Zero) ? 9 : this.ModalidadeFrete;
            // The factory receives the freight value before resolving the mode from the numeric
            // code.
            ModalidadeFrete modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().AdicionarValorFrete(this.ValorFrete).Fetch(codigoModalidadeFrete);

            // When no mode is resolved, or the mode is SemFrete, freight is zeroed before
            // apportionment, so every item gets a zero freight share.
            if (modalidadeFrete == null || modalidadeFrete is SemFrete)
                this.ValorFrete = decimal.Zero;

            // Only items implementing IItemDocumentoAuxiliar take part. ValorFrete is spread over
            // them, reading each share through Rateio.FreteValor and writing it with
            // Rateio.IncluirFrete.
            ItemHelper.Ratear(itens.Where(x => x is IItemDocumentoAuxiliar).OfType<IItemDocumentoAuxiliar>(),
                x => x.Rateio.FreteValor,
                (x, y) => x.Rateio.IncluirFrete(y),
                this.ValorFrete);

            // Emission and exit times come from two separate DateTime.Now calls. The client and
            // company are passed as Clone() results rather than the order's own instances.
            var document = FluentFactory<MovimentacaoFactory>.Init()
                .AdicionarDataHoraEmissao(DateTime.Now)
                .AdicionarDataHoraSaida(DateTime.Now)
                .AdicionarPessoa(this.Cliente.Clone())
                .AdicionarEmpresa(this.Empresa.Clone())
                .AdicionarItens(itens)
                .AdicionarNumeroCaixa(this.NumeroCaixa)
                .AdicionarSerie(sequenciaMovimentacao.Serie)
                .AdicionarRecebimento(recebimento)
                .GerarNumeroCupom(sequenciaMovimentacao.Id.ToString())
                .SetarItensPagamentos(itensPagamento)
                .AdicionarNomeUsuario(this.NomeUsuario)
                .AdicionarModalidadeFrete(modalidadeFrete)
                .AdicionarIndicadorPresencaComprador(this.IndicadorPresencaComprador)
                .AdicionarObservacao(this.Observacao)
                .AdicionarTipoMovimentacao(TipoMovimentacao.NFCe)
                .AdicionarTroco(this.Troco)
                .AdicionarNumeroPedido(this.NumeroPedido)
                .AdicionarVeiculoMaquinaEquipamento(string.Format("{0} {1}", this.Veiculo, ObterDescricaoDadosVeiculoMaquinaEquipamento((DadosVeiculoMaquinaEquipamento)this.DadosVeiculoMaquinaEquipamento)).Trim())
                .AdicionarInformacoesAdicionaisFiscoPisCofins(ObterInformacaoInteresseFiscoPisCofins(itens))
                .AdicionarDadosVeiculoMaquinaEquipamento(this.DadosVeiculoMaquinaEquipamento)
                .AdicionarPossuiTroco(this.Troco > decimal.Zero)
                .AdicionarMovimentacoesReferenciadas(this.MovimentacoesReferenciadas?.ToArray())
                .AdicionarOrigemMovimentacao(this.OrigemMovimentacao)
                .AdicionarPossuiTroco(this.PossuiTroco)
                .Criar();

            // Returns null if the factory produced something other than a
            // NotaFiscalConsumidorEletronica.
            return document as NotaFiscalConsumidorEletronica;
        }
    }
}
