/*
 * Assembles the accounting export file's fiscal-document sections from one shared set of inputs.
 * Callers take the single instance from Init, supply parameters, fiscal documents, payment and
 * receipt installments, PAF-ECF R records and lookup functions through the chained Com methods,
 * and then call Build. Build hands those inputs to a separate builder for each document type,
 * takes one list from each, and passes all fifteen lists to the file builder from
 * ArquivoFortesFiscalBuilder. Build returns nothing, so the Com calls must come before it, and
 * every value set on the shared instance stays there for later runs unless replaced.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisEnergiaEletrica;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MoreLinq;
using System;
using System.Collections.Generic;
using Pessoa = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
  public class DocumentosFiscaisBuilder
  {
    /// <summary>
    /// Holds the one instance that Init creates and returns, so configuration from an earlier
    /// export stays in place until a Com method overwrites it.
    /// </summary>
    private static DocumentosFiscaisBuilder _instance;

    public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }

    public virtual IEnumerable<RegistroPafEcf> RegistrosR { get; protected set; }

    public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

    /// <summary>
    /// Looks up a movement by its string id; within this class, Build passes it only to the
    /// merchandise-invoice builder.
    /// </summary>
    public virtual Func<string, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }

    public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }

    public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

    private DocumentosFiscaisBuilder()
    {
      // Starts the documents as an empty list, so a Build without ComDocumentosFiscais hands sub
      // builders an empty collection; every other input property starts as null.
      this.DocumentosFiscais = new List<DocumentoFiscal>();
    }

    public static DocumentosFiscaisBuilder Init()
    {
      // Creates the instance on the first call only; each later call returns that same object with
      // whatever state it already holds.
      return _instance ?? (_instance = new DocumentosFiscaisBuilder());
    }

    public virtual DocumentosFiscaisBuilder ComParametros(ParametrosArquivoContabilidade parametros)
    {
      Parametros = parametros;
      return this;
    }

    public virtual DocumentosFiscaisBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
    {
      // Unlike the other Com setters, this one passes the argument through ToListEmptyWhenNull
      // instead of storing the reference it received.
      DocumentosFiscais = documentosFiscais.ToListEmptyWhenNull();
      return this;
    }

    public virtual DocumentosFiscaisBuilder ComActionObterParticipantes(Func<IEnumerable<string>, IEnumerable<Pessoa>> actionObterParticipantes)
    {
      // Stores nothing on this class: the participant lookup goes to the ParticipanteBuilder
      // instance, so its effect lives there and outlasts this builder's own state.
      ParticipanteBuilder.GetInstance()
        .ComActionObterPessoas(actionObterParticipantes);

      return this;
    }

    public virtual DocumentosFiscaisBuilder ComActionObterMovimentacaoPorId(Func<string, Movimentacao> actionObterMovimentacaoPorId)
    {
      ActionObterMovimentacaoPorId = actionObterMovimentacaoPorId;

      return this;
    }

    public virtual DocumentosFiscaisBuilder ComRegistrosR(IEnumerable<RegistroPafEcf> registros)
    {
      // Stored as given, possibly null and without copying; only the fiscal-coupon builder in
      // Build receives these records.
      RegistrosR = registros;

      return this;
    }

    public virtual DocumentosFiscaisBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
    {
      // Kept as the caller's enumerable, so each sub builder given it in Build enumerates the same
      // source again.
      Pagamentos = pagamentos;

      return this;
    }

    public virtual DocumentosFiscaisBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
    {
      Recebimentos = recebimentos;

      return this;
    }

    public virtual void Build()
    {
      // Each section builder is fetched through GetInstance and given only the inputs it takes;
      // service entries receive Pagamentos and no receipts.
      IEnumerable<Esi> listaEsi = EntradasServicosBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      // Service outputs receive Recebimentos in place of Pagamentos, the reverse of the entry
      // section above.
      IEnumerable<Dss> listaDss = SaidasServicosBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComRecebimentos(Recebimentos)
        .Build();

      // Merchandise invoices are the only section given both Pagamentos and Recebimentos, and the
      // only one given the movement lookup.
      IEnumerable<Nfm> listaNfm = NotasFiscaisMercadoriasBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId)
        .ComRecebimentos(Recebimentos)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Nvc> listaNvc = NotasFiscaisVendaConsumidorBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComRecebimentos(Recebimentos)
        .Build();

      // Fiscal coupons are the only section given RegistrosR in addition to the documents and
      // receipts.
      IEnumerable<Cfc> listaCfc = CuponsFiscaisBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComRegistrosR(RegistrosR)
        .ComRecebimentos(Recebimentos)
        .Build();

      // The Com calls here start with the documents rather than the parameters; this builder's
      // code does not depend on which one comes first.
      IEnumerable<Cpe> listaCpe = CuponsFiscaisEletronicosBuilder.GetInstance()
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComParametros(Parametros)
        .ComRecebimentos(Recebimentos)
        .Build();

      // The water, gas, electricity, telecommunication, communication and transport sections below
      // each get the same three inputs: parameters, documents and Pagamentos.
      IEnumerable<Cfa> listaCfa = NotasFiscaisAguaCanalizadaBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Cgc> listaCgc = NotasFiscaisGasCanalizadoBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Cee> listaCee = NotasFiscaisEnergiaEletricaBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Nst> listaNst = NotasFiscaisTelecomunicacaoBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Nsc> listaNsc = NotasFiscaisComunicacaoBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      IEnumerable<Ntc> listaNtc = NotasFiscaisTransporteBuilder.GetInstance()
        .ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .ComPagamentos(Pagamentos)
        .Build();

      // Operation natures and complementary information get no input from this builder and are
      // built from whatever their own instances already hold.
      IEnumerable<Nop> listaNop = NaturezaOperacaoBuilder.GetInstance()
        .Build();

      IEnumerable<Cdf> listaCdf = InformacaoComplementarBuilder.GetInstance()
        .Build();

      // Card-operation records get the parameters and documents but no payment or receipt
      // installments.
      IEnumerable<Occ> listaOcc = OperacaoCartaoCreditoDebitoBuilder.GetInstance().ComParametros(Parametros)
        .ComDocumentosFiscais(DocumentosFiscais)
        .Build();

      // The fifteen lists are attached to the file object returned by Arquivo(); since Build
      // returns void, that file builder is the only place the output goes.
      ArquivoFortesFiscalBuilder.GetInstance().Arquivo()
        .ComNop(listaNop)
        .ComCdf(listaCdf)
        .ComEsi(listaEsi)
        .ComDss(listaDss)
        .ComNfm(listaNfm)
        .ComNvc(listaNvc)
        .ComCfc(listaCfc)
        .ComCpe(listaCpe)
        .ComCfa(listaCfa)
        .ComCgc(listaCgc)
        .ComCee(listaCee)
        .ComOcc(listaOcc)
        .ComNst(listaNst)
        .ComNsc(listaNsc)
        .ComNtc(listaNtc);
    }
  }
}
