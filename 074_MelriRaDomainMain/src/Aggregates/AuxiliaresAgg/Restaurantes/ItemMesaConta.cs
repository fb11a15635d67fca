/*
 * Models one ordered line on a table or tab account ("mesa conta"), kept as a MongoDB document
 * with product, quantity, price, waiter, customer, printer, fiscal and status data. Instances come
 * from the full constructor or from Criar followed by chained Com... setters, each of which
 * changes and returns the same instance. Build copies the constructor-accepted state into a fresh
 * instance. Totals and commission are computed on read from Quantidade, ValorUnitario, Adicionais,
 * Frete and DescontoPedirMenu and have no backing fields. Lifecycle methods move the item between
 * accounts, close and reopen it, record fiscal counters and cancellation, split off part of the
 * quantity, or reset it to be saved again as a new open item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    /// <summary>
    /// The index field names match this class's properties. Both indexes are non-unique because
    /// many items share one company, account number and situation; the first serves lookups of one
    /// account's items by state, the second lookups by company and state alone.
    /// </summary>
    [CollectionName("ItensMesaConta")]
    [CompoundIndex("EmpresaReferencia_1_NumeroMesaConta_1_Situacao_1", new[] { "EmpresaReferencia", "NumeroMesaConta", "Situacao" }, Unique = false)]
    [CompoundIndex("EmpresaReferencia_1_Situacao_1", new[] { "EmpresaReferencia", "Situacao" }, Unique = false)]
    public class ItemMesaConta : EntityBase, IEntityEmpresa
    {
        #region Campos / Propriedades
        //Isso é necessário para quando um item é removido da mesaconta "supondo o número da mesa conta como 999999999" e ele nao é o último item, então é setado na própria entidade o número da mesa conta para 
        //fins e estatistícas, assim mantendo no relatório audier por exemplo  de vendas por produtos. Necessário para poder atualiza a collection "ItensMesaContaProdutosVendidosReportData"
        public virtual MongoDB.Bson.ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
        // Current account the item belongs to; AtualizarNumeroMesaConta replaces it and moves the
        // previous value into NumeroMesaContaOrigem.
        public virtual long NumeroMesaConta { get; protected set; }
        public virtual long NumeroMesaContaPedirMenu { get; protected set; }
        // This is the only property here with a public setter, so outside code can change it
        // without going through ComNumeroMesa or AtualizarNumeroMesa.
        public virtual int NumeroMesa { get; set; }//Feito para passar o ID da mesa para verificar quando o status da mesa for "finalizada", poder verificar qual é a mesa, pois a MesaConta passa a ser zerada após a finalização da mesma
        public virtual MongoDB.Bson.ObjectId GarcomReferencia { get; protected set; }//ID da pessoa de tipo do "Garçom"
        public virtual MongoDB.Bson.ObjectId PessoaReferencia { get; protected set; }//ID da pessoa
        public virtual string PessoaCelular { get; protected set; }
        public virtual string PessoaNome { get; protected set; }
        public virtual string PessoaCpf { get; protected set; }
        // Name and ObjectId joined with no separator; with a null PessoaNome, string.Format gives
        // just the id text.
        public virtual string PessoaNomeReferencia { get { return string.Format("{0}{1}", PessoaNome, PessoaReferencia); } }
        public virtual decimal PercentualComissao { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        // ComObservacoes passes the list through HelperIEnumerable.ToListEmptyWhenNull, while the
        // constructor and Build assign whatever enumerable they receive.
        public virtual IEnumerable<string> Observacoes { get; protected set; }
        public virtual bool Impresso { get; protected set; }
        public virtual bool Cancelado { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        // Zero or less means the item was never moved; Tranferido is derived from this value.
        public virtual long NumeroMesaContaOrigem { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Codigo { get; protected set; }
        public virtual string Unidade { get; protected set; }
        public virtual decimal ValorUnitario { get; protected set; }
        public virtual MongoDB.Bson.ObjectId ImpressoraReferencia { get; protected set; }//ID da pessoa de tipo da "Impressora"
        public virtual MongoDB.Bson.ObjectId ImpressoraProdutoReferencia { get; protected set; }//ID da pessoa de tipo da "Impressora" da configuração do departemento do produto
        public virtual MongoDB.Bson.ObjectId EmpresaReferencia { get; protected set; }
        public virtual SituacaoMesaConta Situacao { get; protected set; }//Identificar se a mesa conta é pagável ou é Transferida para uma conta ou Outra mesa Já Foi Finalizada   
        // Gross value is quantity times unit price passed through the two-decimal truncation
        // helper, before extras, freight and discount.
        public virtual decimal TotalBruto { get { return MelriRa.Infrastructure.Crosscutting.Helper.HelperDecimal.TruncarDuasCasasDecimais(Quantidade * ValorUnitario); } }//Tomar cuidado por que o frete nao faz parte do item, mas do total da mesaconta
        // When HelperObject.IsNotNull reports Adicionais as absent the extras count as zero;
        // otherwise each extra prices itself for the item's Quantidade and the results are summed,
        // so a quantity change also changes this total.
        public virtual decimal TotalAdicionais { get { if (!HelperObject.IsNotNull(Adicionais)) { return decimal.Zero; } return Adicionais.Sum(a => a.ObterValorTotal(Quantidade)); } }
        // Example: TotalBruto 10, TotalAdicionais 2, Frete 5 and DescontoPedirMenu 1 give a Total
        // of 16.
        public virtual decimal Total { get { return TotalBruto + TotalAdicionais + Frete - DescontoPedirMenu; } }//Tomar cuidado por que o frete nao faz parte do item, mas do total da mesaconta
        // Cer, Coo, NumeroSequencialEcf and NumeroFabricacao are set only through
        // PreencherInformacoesConferenciaMesaConta and are not constructor parameters, so Build
        // and the partial-quantity split leave them at their defaults on the new instance.
        public virtual int Cer { get; protected set; }//Identificador do sistema de emissao de cupom
        public virtual int Coo { get; protected set; }//Contador de ordem de operação
        public virtual int NumeroSequencialEcf { get; protected set; }  
        public virtual string NumeroFabricacao { get; protected set; }//Numero de fabricamaçãoda impressora
        // Set by SetarContaEmitida and cleared whenever the item changes account or is reset by
        // LimparPropriedadesUltimoPedido.
        public virtual bool ContaEmitida { get; protected set; } 
        // DateTime.MinValue is the value written when the item is reopened or reset, so it serves
        // here as the "not closed" state.
        public virtual DateTime DataHoraFechamento { get; protected set; }
        // These three cancellation fields are written together by
        // SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta and are not part
        // of the constructor, so copies made by Build do not carry them.
        public virtual bool CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; protected set; } 
        public virtual string UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; protected set; } 
        public virtual DateTime DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; protected set; } 
        public virtual bool GeradoItemPedido { get; protected set; }
        public virtual IEnumerable<ItemMesaContaAdicional> Adicionais { get; protected set; }
        public virtual IEnumerable<ComponenteBase> ComponentesRemovidos { get; protected set; }
        public virtual bool Delivery { get; protected set; }
        public virtual DateTime DataHoraEntregaRetirada { get; protected set; }
        // Commission is taken over the full Total, freight included. Example: Total 16 at
        // PercentualComissao 10 gives 16 × 0.10 = 1.60 before the two-decimal rounding helper.
        public virtual decimal ValorComissao { get { return MelriRa.Infrastructure.Crosscutting.Helper.HelperDecimal.ArredondarParaDuasCasasDecimais(Total * (PercentualComissao / 100)); } }
        // True only after a move from a positive account number; moving an item whose
        // NumeroMesaConta was 0 leaves NumeroMesaContaOrigem at 0, so this stays false.
        public virtual bool Tranferido { get { return NumeroMesaContaOrigem > 0; } }
        public virtual MongoDB.Bson.ObjectId DepartamentoReferencia { get; protected set; }
        public virtual string PessoaTabelaPrecoReferencia { get; protected set; }//ID da pessoa de tipo da "tabela de preço"
        public virtual string PessoaTabelaPrecoDescricao { get; protected set; }
        public virtual string TituloAutoAtendimento { get; protected set; }
        public virtual decimal Frete { get; protected set; }
        public virtual bool ItemBase { get; protected set; }
        public virtual string NomeUsuarioAutorizouCancelamento { get; protected set; }
        public virtual string ResumoPedido { get; protected set; }
        // Subtracted in Total; a discount larger than the other parts makes Total and
        // ValorComissao negative.
        public virtual decimal DescontoPedirMenu { get; protected set; }

        #endregion

        #region Procedimentos
        /// <summary>
        /// Feito isso para configurar o do banco de dados, quando o sistema é fechado forçadamente
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")] 
        private ItemMesaConta()
        {
            // Leaves the item with an empty id until ComId or LimparPropriedadesUltimoPedido
            // assigns one; every other field keeps its type default, so callers are expected to
            // fill the item through the Com... setters.
            this.Id = ObjectId.Empty;
        }

        // Assigns every parameter as given, with no validation or null handling; the optional id
        // is passed to the base class, and omitting it passes the default ObjectId.
        public ItemMesaConta(
            DateTime dataHora,
            string descricao,
            MongoDB.Bson.ObjectId garcomReferencia,
            MongoDB.Bson.ObjectId pessoaReferencia,
            string pessoaNome,
            string pessoaCpf,
            string pessoaCelular,
            decimal percentualComissao,
            bool impresso,
            bool cancelado,
            MongoDB.Bson.ObjectId impressoraReferencia,
            MongoDB.Bson.ObjectId impressoraProdutoReferencia,
            long numeroMesaConta,
            long numeroMesaContaPedirMenu,
            int numeroMesa,
            long numeroMesaContaOrigem,
            IEnumerable<string> observacoes,
            MongoDB.Bson.ObjectId produtoServicoEmpresaReferencia,
            decimal quantidade,
            string codigo,
            string unidade,
            decimal valorUnitario,
            SituacaoMesaConta situacaoMesaConta,
            MongoDB.Bson.ObjectId empresaReferencia,
            bool geradoItemPedido,
            IEnumerable<ItemMesaContaAdicional> adicionais,
            bool delivery,
            DateTime dataHoraEntregaRetirada,
            IEnumerable<ComponenteBase> componentesRemovidos,
            MongoDB.Bson.ObjectId departamentoReferencia,
            string pessoaTabelaPrecoReferencia,
            string pessoaTabelaPrecoDescricao,
            string tituloAutoAtendimento,
            decimal frete,
            bool itemBase,
            string nomeUsuarioAutorizouCancelamento,
            string resumoPedido,
            decimal descontoPedirMenu,
            MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(id)
        {
            // Fields absent from the parameter list (fiscal counters, ContaEmitida,
            // DataHoraFechamento and the fiscal cancellation data) keep their type defaults.
            this.DataHora = dataHora;
            this.Descricao = descricao;
            this.GarcomReferencia = garcomReferencia;
            this.PessoaReferencia = pessoaReferencia;
            this.PessoaNome = pessoaNome;
            this.PessoaCpf = pessoaCpf;
            this.PessoaCelular = pessoaCelular;
            this.PercentualComissao = percentualComissao;
            this.Impresso = impresso;
            this.Cancelado = cancelado;
            this.ImpressoraReferencia = impressoraReferencia;
            this.ImpressoraProdutoReferencia = impressoraProdutoReferencia;
            this.NumeroMesaConta = numeroMesaConta;
            this.NumeroMesaContaPedirMenu = numeroMesaContaPedirMenu;
            this.NumeroMesa = numeroMesa;
            this.NumeroMesaContaOrigem = numeroMesaContaOrigem;
            this.Observacoes = observacoes;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            this.Quantidade = quantidade;
            this.Codigo = codigo;
            this.Unidade = unidade;
            this.ValorUnitario = valorUnitario;
            this.Situacao = situacaoMesaConta;
            this.EmpresaReferencia = empresaReferencia;
            this.GeradoItemPedido = geradoItemPedido;
            this.Adicionais = adicionais;
            this.ComponentesRemovidos = componentesRemovidos;
            this.Delivery = delivery;
            this.DataHoraEntregaRetirada = dataHoraEntregaRetirada;
            this.DepartamentoReferencia = departamentoReferencia;
            this.PessoaTabelaPrecoReferencia = pessoaTabelaPrecoReferencia;
            this.PessoaTabelaPrecoDescricao = pessoaTabelaPrecoDescricao;
            this.TituloAutoAtendimento = tituloAutoAtendimento;
            this.Frete = frete;
            this.ItemBase = itemBase;
            this.NomeUsuarioAutorizouCancelamento = nomeUsuarioAutorizouCancelamento;
            this.ResumoPedido = resumoPedido;
            this.DescontoPedirMenu = descontoPedirMenu;
        }

        // Same effect as ComFrete; both overwrite Frete on this instance and return it for
        // chaining.
        public virtual ItemMesaConta SetarFrete(decimal frete)
        {
            this.Frete = frete;
            return this;
        }

        // Builds a new instance from the current state and keeps the same Id, so saving it targets
        // the same document. Fiscal counters, ContaEmitida, DataHoraFechamento and fiscal
        // cancellation data are not constructor parameters and come back as defaults. Collections
        // such as Adicionais and Observacoes are passed by reference, so both instances share
        // them.
        public virtual ItemMesaConta Build()
        {
            return new ItemMesaConta(dataHora: DataHora,
                                    descricao: Descricao,
                                    garcomReferencia: GarcomReferencia,
                                    pessoaReferencia: PessoaReferencia,
                                    pessoaNome: PessoaNome,
                                    pessoaCpf: PessoaCpf,
                                    pessoaCelular: PessoaCelular,
                                    percentualComissao: PercentualComissao,
                                    impresso: Impresso,
                                    cancelado: Cancelado,
                                    impressoraReferencia: ImpressoraReferencia,
                                    impressoraProdutoReferencia: ImpressoraProdutoReferencia,
                                    numeroMesaConta: NumeroMesaConta,
                                    numeroMesaContaPedirMenu: NumeroMesaContaPedirMenu,
                                    numeroMesa: NumeroMesa,
                                    numeroMesaContaOrigem: NumeroMesaContaOrigem,
                                    observacoes: Observacoes,
                                    produtoServicoEmpresaReferencia: ProdutoServicoEmpresaReferencia,
                                    quantidade: Quantidade,
                                    codigo: Codigo,
                                    unidade: Unidade,
                                    valorUnitario: ValorUnitario,
                                    situacaoMesaConta: Situacao,
                                    empresaReferencia: EmpresaReferencia,
                                    geradoItemPedido: GeradoItemPedido,
                                    adicionais: Adicionais,
                                    delivery: Delivery,
                                    dataHoraEntregaRetirada: DataHoraEntregaRetirada,
                                    componentesRemovidos: ComponentesRemovidos,
                                    departamentoReferencia: DepartamentoReferencia,
                                    pessoaTabelaPrecoReferencia: PessoaTabelaPrecoReferencia,
                                    pessoaTabelaPrecoDescricao: PessoaTabelaPrecoDescricao,
                                    tituloAutoAtendimento: TituloAutoAtendimento,
                                    frete: Frete,
                                    itemBase: ItemBase,
                                    nomeUsuarioAutorizouCancelamento: NomeUsuarioAutorizouCancelamento,
                                    resumoPedido: ResumoPedido,
                                    descontoPedirMenu: DescontoPedirMenu,
                                    id: Id);
        }

        // Entry point for fluent construction: returns an instance with an empty id that the
        // Com... setters then fill.
        public static ItemMesaConta Criar()
        {
            return new ItemMesaConta();
        }

        // The text is turned into an ObjectId by HelperObjectId.TryParseReferencia; every
        // string-taking reference setter below uses the same conversion.
        public virtual ItemMesaConta ComId(string idReferencia)
        {
            this.Id = HelperObjectId.TryParseReferencia(idReferencia);
            return this;
        }

        public virtual ItemMesaConta ComProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            this.ProdutoServicoEmpresaReferencia = HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia);
            return this;
        }

        public virtual ItemMesaConta ComNumeroMesaConta(long numeroMesaConta)
        {
            this.NumeroMesaConta = numeroMesaConta;
            return this;
        }

        public virtual ItemMesaConta ComNumeroMesaContaPedirMenu(long numeroMesaContaPedirMenu)
        {
            this.NumeroMesaContaPedirMenu = numeroMesaContaPedirMenu;
            return this;
        }

        public virtual ItemMesaConta ComNumeroMesa(int numeroMesa)
        {
            this.NumeroMesa = numeroMesa;
            return this;
        }

        public virtual ItemMesaConta ComGarcomReferencia(string garcomReferencia)
        {
            this.GarcomReferencia = HelperObjectId.TryParseReferencia(garcomReferencia);
            return this;
        }

        public virtual ItemMesaConta ComPessoaReferencia(string pessoaReferencia)
        {
            this.PessoaReferencia = HelperObjectId.TryParseReferencia(pessoaReferencia);
            return this;
        }

        public virtual ItemMesaConta ComPessoaCelular(string pessoaCelular)
        {
            this.PessoaCelular = pessoaCelular;
            return this;
        }

        public virtual ItemMesaConta ComPessoaNome(string pessoaNome)
        {
            this.PessoaNome = pessoaNome;
            return this;
        }

        public virtual ItemMesaConta ComPessoaCpf(string pessoaCpf)
        {
            this.PessoaCpf = pessoaCpf;
            return this;
        }

        public virtual ItemMesaConta ComPercentualComissao(decimal percentualComissao)
        {
            this.PercentualComissao = percentualComissao;
            return this;
        }

        // Changing the quantity changes TotalBruto, TotalAdicionais, Total and ValorComissao,
        // since all are computed on read.
        public virtual ItemMesaConta ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this;
        }

        public virtual ItemMesaConta ComObservacoes(IEnumerable<string> observacoes)
        {
            // Unlike ComAdicionais and ComComponentesRemovidos, this setter normalizes its input
            // through the helper instead of storing it directly.
            this.Observacoes = HelperIEnumerable.ToListEmptyWhenNull(observacoes);
            return this;
        }

        public virtual ItemMesaConta ComImpresso(bool impresso)
        {
            this.Impresso = impresso;
            return this;
        }

        public virtual ItemMesaConta ComCancelado(bool cancelado)
        {
            this.Cancelado = cancelado;
            return this;
        }

        public virtual ItemMesaConta ComDataHora(DateTime dataHora)
        {
            this.DataHora = dataHora;
            return this;
        }

        public virtual ItemMesaConta ComNumeroMesaContaOrigem(long numeroMesaContaOrigem)
        {
            this.NumeroMesaContaOrigem = numeroMesaContaOrigem;
            return this;
        }

        public virtual ItemMesaConta ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual ItemMesaConta ComCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public virtual ItemMesaConta ComUnidade(string unidade)
        {
            this.Unidade = unidade;
            return this;
        }

        public virtual ItemMesaConta ComValorUnitario(decimal valorUnitario)
        {
            this.ValorUnitario = valorUnitario;
            return this;
        }

        // Sets the state directly; FecharMesaConta and ReabrirMesaConta also update
        // DataHoraFechamento alongside the state.
        public virtual ItemMesaConta ComSituacaoMesaConta(SituacaoMesaConta situacaoMesaConta)
        {
            this.Situacao = situacaoMesaConta;
            return this;
        }

        public virtual ItemMesaConta ComImpressoraReferencia(string impressoraReferencia)
        {
            this.ImpressoraReferencia = HelperObjectId.TryParseReferencia(impressoraReferencia);
            return this;
        }

        public virtual ItemMesaConta ComImpressoraProdutoReferencia(string impressoraProdutoReferencia)
        {
            this.ImpressoraProdutoReferencia = HelperObjectId.TryParseReferencia(impressoraProdutoReferencia);
            return this;
        }

        public virtual ItemMesaConta ComEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual ItemMesaConta ComGeradoItemPedido(bool geradoItemPedido)
        {
            this.GeradoItemPedido = geradoItemPedido;
            return this;
        }

        // Stored as given, so TotalAdicionais reads this exact enumerable each time it is
        // evaluated.
        public virtual ItemMesaConta ComAdicionais(IEnumerable<ItemMesaContaAdicional> adicionais)
        {
            this.Adicionais = adicionais;
            return this;
        }

        public virtual ItemMesaConta ComDelivery(bool delivery)
        {
            this.Delivery = delivery;
            return this;
        }

        public virtual ItemMesaConta ComDataHoraEntregaRetirada(DateTime dataHoraEntregaRetirada)
        {
            this.DataHoraEntregaRetirada = dataHoraEntregaRetirada;
            return this;
        }

        public virtual ItemMesaConta ComComponentesRemovidos(IEnumerable<ComponenteBase> componentesRemovidos)
        {
            this.ComponentesRemovidos = componentesRemovidos;
            return this;
        }

        public virtual ItemMesaConta ComPessoaTabelaPrecoReferencia(string pessoaTabelaPrecoReferencia)
        {
            this.PessoaTabelaPrecoReferencia = pessoaTabelaPrecoReferencia;
            return this;
        }

        public virtual ItemMesaConta ComPessoaTabelaPrecoDescricao(string pessoaTabelaPrecoDescricao)
        {
            this.PessoaTabelaPrecoDescricao = pessoaTabelaPrecoDescricao;
            return this;
        }

        // Records the current account as origin before overwriting it, so the order of the two
        // assignments matters. Example: an item on account 5 moved to 8 ends with NumeroMesaConta
        // 8, NumeroMesaContaOrigem 5 and Tranferido true. ContaEmitida is cleared because the bill
        // was issued for the old account.
        public virtual ItemMesaConta AtualizarNumeroMesaConta(long mesaContaDestino)
        {
            NumeroMesaContaOrigem = NumeroMesaConta;
            NumeroMesaConta = mesaContaDestino;
            ContaEmitida = false;

            return this;
        }

        // Changes only the table number; NumeroMesaConta and the transfer origin stay as they are.
        public virtual ItemMesaConta AtualizarNumeroMesa(int numeromMesa)
        {
            this.NumeroMesa = numeromMesa;
            return this;
        }

        // Overwrites all four fiscal counters at once; AtualizarNumeroMesaContaItensTransferidos
        // calls it with zeros and an empty string to clear them.
        public virtual ItemMesaConta PreencherInformacoesConferenciaMesaConta(int cer, int coo, int numeroSequencialEcf, string numeroFabricacao)
        {
            this.Cer = cer;
            this.Coo = coo;
            this.NumeroSequencialEcf = numeroSequencialEcf;
            this.NumeroFabricacao = numeroFabricacao;
            return this;
        }

        // Marks the bill as issued; AtualizarNumeroMesaConta and LimparPropriedadesUltimoPedido
        // set the flag back to false.
        public virtual ItemMesaConta SetarContaEmitida()
        {
            this.ContaEmitida = true;
            return this;
        }

        // Moves the item to the given account, then clears the fiscal counters so the destination
        // account starts without the source's fiscal data; ContaEmitida is cleared by the move
        // itself.
        public virtual ItemMesaConta AtualizarNumeroMesaContaItensTransferidos(long numeroMesaConta)
        {
            this.AtualizarNumeroMesaConta(mesaContaDestino: numeroMesaConta);
            this.PreencherInformacoesConferenciaMesaConta(cer: 0, coo: 0, numeroSequencialEcf: 0, numeroFabricacao: string.Empty);
            return this;
        }

        // Writes a log entry through GerarLog before marking the item Finalizada and stamping the
        // closing time with the value the caller passes, not the current clock.
        public virtual ItemMesaConta FecharMesaConta(DateTime dataHora)
        {
            new GerarLog().GravarLog("Chegou no fechar ItemMesaConta.");

            Situacao = SituacaoMesaConta.Finalizada;
            DataHoraFechamento = dataHora;

            return this;
        }

        // Undoes FecharMesaConta by returning the item to Aberta and DateTime.MinValue. It returns
        // void, so it cannot end a chain of Com... calls.
        public virtual void ReabrirMesaConta()
        {
            Situacao = SituacaoMesaConta.Aberta;
            DataHoraFechamento = DateTime.MinValue;
        }

        // Sets the flag, the user and a local DateTime.Now timestamp together, and copies the user
        // into NomeUsuarioAutorizouCancelamento too. Cancelado itself is not changed here.
        public virtual void SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(string nomeUsuarioAutorizouCancelamento)
        {
            CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = true;
            UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = nomeUsuarioAutorizouCancelamento;
            DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = DateTime.Now;

            NomeUsuarioAutorizouCancelamento = nomeUsuarioAutorizouCancelamento; //para nao ter problema em utilizar este campo que possue a mesma finalidade
        }

        public virtual ItemMesaConta ComDepartamentoReferencia(string departamentoReferencia)
        {
            this.DepartamentoReferencia = HelperObjectId.TryParseReferencia(departamentoReferencia);
            return this;
        }
 
        public virtual ItemMesaConta ComTituloAutoAtendimento(string tituloAutoAtendimento)
        {
            this.TituloAutoAtendimento = tituloAutoAtendimento;
            return this;
        }

        public virtual ItemMesaConta ComFrete(decimal frete)
        {
            this.Frete = frete;
            return this;
        }

        public virtual ItemMesaConta ComItemBase(bool itemBase)
        {
            this.ItemBase = itemBase;
            return this;
        }

        public virtual ItemMesaConta ComNomeUsuarioAutorizouCancelamento(string nomeUsuarioAutorizouCancelamento)
        {
            this.NomeUsuarioAutorizouCancelamento = nomeUsuarioAutorizouCancelamento;
            return this;
        }

        public virtual ItemMesaConta ComResumoPedido(string resumoPedido) //para delivery e app garçom
        {
            this.ResumoPedido = resumoPedido;
            return this;
        }

        public virtual ItemMesaConta ComDescontoPedirMenu(decimal descontoPedirMenu) 
        {
            this.DescontoPedirMenu = descontoPedirMenu;
            return this;
        }

        // Prepares the item to be saved again as a fresh open order: a new generated id keeps the
        // save from overwriting the original document, and the time becomes local now. Status,
        // print, bill, closing and cancellation flags go back to their open values. Product,
        // quantity, price, account numbers, fiscal counters and UsuarioCancelou... keep their
        // current values.
        public virtual void LimparPropriedadesUltimoPedido()
        {
            this.Id = ObjectId.GenerateNewId();
            this.DataHora = DateTime.Now;
            this.Impresso = false;
            this.Situacao = SituacaoMesaConta.Aberta;
            this.ContaEmitida = false;
            this.DataHoraFechamento = DateTime.MinValue;
            this.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = false;
            this.DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = DateTime.MinValue;
            this.GeradoItemPedido = false;
            this.NomeUsuarioAutorizouCancelamento = string.Empty;
        }

        // Splits part of the quantity off: this instance loses the given amount and a new instance
        // carrying that amount is returned. Example: an item of 5 split by 2 leaves 3 here and
        // returns an item of 2. There is no range check, so splitting 2 from an item of 1 leaves
        // -1 here.
        public virtual ItemMesaConta GerarItemMesaContaImportacaoParcialQuantidade(decimal quantidade)
        {
            // antes de se consumar a importação deve ser guardar o valor da quantidade a ser debitado da quantidade de item de dentro do objeto mesaconta origem, nele sendo gravada com o "-" sinal dex negativo
            Quantidade = Quantidade - quantidade;

            // No id is passed, so the new item gets the default ObjectId and is a separate
            // document from this one. All other constructor-backed fields are copied, including
            // NumeroMesaConta and Frete; fiscal counters and closing data come back as defaults.
            return new ItemMesaConta(dataHora: DataHora,
                                    descricao: Descricao,
                                    garcomReferencia: GarcomReferencia,
                                    pessoaReferencia: PessoaReferencia,
                                    pessoaNome: PessoaNome,
                                    pessoaCpf: PessoaCpf,
                                    pessoaCelular: PessoaCelular,
                                    percentualComissao: PercentualComissao,
                                    impresso: Impresso,
                                    cancelado: Cancelado,
                                    impressoraReferencia: ImpressoraReferencia,
                                    impressoraProdutoReferencia: ImpressoraProdutoReferencia,
                                    numeroMesaConta: NumeroMesaConta,
                                    numeroMesaContaPedirMenu: NumeroMesaContaPedirMenu,
                                    numeroMesa: NumeroMesa,
                                    numeroMesaContaOrigem: NumeroMesaContaOrigem,
                                    observacoes: Observacoes,
                                    produtoServicoEmpresaReferencia: ProdutoServicoEmpresaReferencia,
                                    quantidade: quantidade,
                                    codigo: Codigo,
                                    unidade: Unidade,
                                    valorUnitario: ValorUnitario,
                                    situacaoMesaConta: Situacao,
                                    empresaReferencia: EmpresaReferencia,
                                    geradoItemPedido: GeradoItemPedido,
                                    adicionais: Adicionais,
                                    delivery: Delivery,
                                    dataHoraEntregaRetirada: DataHoraEntregaRetirada,
                                    componentesRemovidos: ComponentesRemovidos,
                                    departamentoReferencia: DepartamentoReferencia,
                                    pessoaTabelaPrecoReferencia: PessoaTabelaPrecoReferencia,
                                    pessoaTabelaPrecoDescricao: PessoaTabelaPrecoDescricao,
                                    tituloAutoAtendimento: TituloAutoAtendimento,
                                    frete: Frete,
                                    itemBase: ItemBase,
                                    nomeUsuarioAutorizouCancelamento: NomeUsuarioAutorizouCancelamento,
                                    resumoPedido: ResumoPedido,
                                    descontoPedirMenu: DescontoPedirMenu);
        }

        // Marks that an order item was generated from this line; LimparPropriedadesUltimoPedido
        // clears the flag again.
        public virtual void SetarGeradoItemPedido()
        {
            this.GeradoItemPedido = true;
        }
        #endregion
    }
}
