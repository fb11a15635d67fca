/*
 * Abstract base for invoice documents that extends DocumentoFiscal with carrier, vehicle, volumes,
 * an issuance purpose, an operation nature, credit and debit note types and an adjustment flag.
 * The protected constructor hands the shared document data to the base, requires a purpose, a
 * nature and at least one item, and stores the extra fields. When the purpose is
 * DevolucaoMercadoria it then re-dates the items and adds the carrier's name to the search
 * information. IniciarFactory carries these fields into the base factory chain, and
 * ObterTipoAssinanteArquivoDominio turns the person's classification code into a code string.
 */
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract class NotaFiscal : DocumentoFiscal, IMovimentacaoVeiculoTransporte, IMovimentacaoVolume, IMovimentacaoTranportadora,
        IMovimentacaoNaturezaOperacao
    {
        /// <summary>
        /// The base constructor runs before any of these checks, so an invalid purpose, nature or
        /// item list throws only after the shared document data has already been processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected NotaFiscal(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens,
            decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario,
            ModalidadeFrete modalidadeFrete, decimal totalSeguro,
            string observacao, bool utilizouCashback, decimal valorCashbackUtilizado,
            ModeloDocumentoFiscal modelo, string serie,
            IPagamentoRecebimento pagamentoRecebimento, DateTime dataHoraEntradaSaida,
            string dadosAdicionais,
            PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes,
            FinalidadeEmissaoNFe finalidadeEmissaoNfe, INaturezaOperacao naturezaOperacao,
            string observacaoDocumentoImportado, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas,
            IEnumerable<Autorizacao> autorizacoes, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, bool gerarRegistroAjusteEInformacaoValores, bool importouXml,
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId(), string idPedidoMercadoLivre = null, string idPedidoShopee = null)
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas,
                nomeUsuario, modalidadeFrete, totalSeguro,
                observacao, utilizouCashback, valorCashbackUtilizado, modelo, serie,
                pagamentoRecebimento, observacaoDocumentoImportado, movimentacoesReferenciadas, autorizacoes,
                importouXml, ativo, versao, id, idPedidoMercadoLivre, idPedidoShopee)
        {
            AssertionConcern.AssertArgumentNotNull(finalidadeEmissaoNfe,
                string.Format(Resources.Messages.exception_NaoPodeSerNulo, "FinalidadeEmissaoNfe", GetType().Name));

            AssertionConcern.AssertArgumentNotNull(naturezaOperacao,
                string.Format(Resources.Messages.exception_NaoPodeSerNulo, "NaturezaOperacao", GetType().Name));

            // A null item list is turned into an empty list before Any, so null and empty are both
            // rejected, using the same not-null message as the other two checks.
            AssertionConcern.AssertArgumentTrue(itens.ToListEmptyWhenNull().Any(),
                string.Format(Resources.Messages.exception_NaoPodeSerNulo, "Itens", GetType().Name));


            DataHoraEntradaSaida = dataHoraEntradaSaida;
            DadosAdicionais = dadosAdicionais;

            // Carrier, vehicle and volumes are stored without validation and may be null.
            Transportadora = transportadora;
            Veiculo = veiculo;
            Volumes = volumes;
            FinalidadeEmissaoNfe = finalidadeEmissaoNfe;
            TipoNotaCredito = tipoNotaCredito;
            TipoNotaDebito = tipoNotaDebito;
            NaturezaOperacao = naturezaOperacao;
            
            // This call reads FinalidadeEmissaoNfe, so it has to stay after that property is
            // assigned above.
            VerificarDataHoraEmissao();

            // With no carrier, the null-conditional passes null. Otherwise Split with no arguments
            // breaks the name on white space, so a two-word name is passed as two entries.
            AdicionarInformacaoPesquisa(Transportadora?.Nome.Split());

            GerarRegistroAjusteEInformacaoValores = gerarRegistroAjusteEInformacaoValores;
        }

        /// <summary>
        /// Leaves every property at its default and runs none of the constructor's checks or item
        /// re-dating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotaFiscal()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerificarDataHoraEmissao()
        {
            // Item dates are changed only for the DevolucaoMercadoria purpose; for any other
            // purpose the items keep their dates.
            if (!HelperObject.Is<DevolucaoMercadoria>(FinalidadeEmissaoNfe))
            {
                return;
            }

            // With no referenced documents, the items are not re-dated.
            if (MovimentacoesReferenciadas.IsNotNull() && MovimentacoesReferenciadas.Any())
            {
                // Uses the earliest emission date among the referenced documents, truncated to
                // midnight. For example, references from day 10 at 14:00 and day 3 at 09:30 date
                // the items day 3 at 00:00.
                ItemHelper.Datar(Itens, MovimentacoesReferenciadas.Min(x => x.DataHoraEmissao).Date);
            }
        }


        #region Atributos
        /// <summary>
        /// Marks this field for an index named DataHoraEntradaSaida.
        /// </summary>
        [IndexAttribute("DataHoraEntradaSaida")]
        public virtual DateTime DataHoraEntradaSaida { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string DadosAdicionais { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual PessoaHistorico Transportadora { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual Veiculo Veiculo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual IEnumerable<Volume> Volumes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual FinalidadeEmissaoNFe FinalidadeEmissaoNfe { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// A stored record without this field is read back as Ajuste.
        /// </summary>
        [BsonDefaultValueAttribute(TipoNotaCredito.Ajuste)]
        public virtual TipoNotaCredito TipoNotaCredito { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// As with the credit note type, a missing stored value is read as Ajuste.
        /// </summary>
        [BsonDefaultValueAttribute(TipoNotaDebito.Ajuste)]
        public virtual TipoNotaDebito TipoNotaDebito { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual INaturezaOperacao NaturezaOperacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual bool GerarRegistroAjusteEInformacaoValores { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // The new factory gets the current time as its entry/exit time, not this document's
            // value. A null Volumes becomes an empty array. All other fields added here are copied
            // from this instance.
            return base.IniciarFactory(nomeUsuario).SetarDataHoraEntradaSaida(DateTime.Now).SetarDadosAdicionais(DadosAdicionais)
                .SetarTransportadora(Transportadora).SetarVeiculo(Veiculo)
                .AdicionarVolumes(Volumes.ToListEmptyWhenNull().ToArray()).SetarFinalidadeEmissaoNfe(FinalidadeEmissaoNfe)
                .SetarNaturezaOperacao(NaturezaOperacao).SetarTipoNotaCredito(TipoNotaCredito)
                .SetarTipoNotaDebito(TipoNotaDebito).SetarGerarRegistroAjusteEInformacaoValores(GerarRegistroAjusteEInformacaoValores);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ObterTipoAssinanteArquivoDominio()
        {
            // Codes 2, 4 and 6 map to "1", "2" and "3"; every other code, including 1, 3 and 5,
            // falls to "6".
            switch (Pessoa.Classificacao.Codigo)
            {
                case 2:
                    return "1";
                case 4:
                    return "2";
                case 6:
                    return "3";
                default:
                    return "6";
            }
        }
    }
}
