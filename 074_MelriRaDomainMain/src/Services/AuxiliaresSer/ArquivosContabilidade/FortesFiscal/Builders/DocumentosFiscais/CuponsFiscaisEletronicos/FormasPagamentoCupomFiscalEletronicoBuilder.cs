/*
 * Turns the payments of an electronic fiscal coupon into Fpc payment-form lines for the Fortes
 * Fiscal accounting file. A single shared instance, reached through GetInstance, holds the coupon
 * and the file parameters set by ComDocumentoFiscal and ComParametros. Both must be set before
 * Build, which passes the coupon to ObterLinhasFormaPagamento. The parameter setting decides
 * whether no lines, only card lines or lines for every payment are produced. Card transactions
 * that carry a person also register that person's reference with the shared ParticipanteBuilder.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
   public class FormasPagamentoCupomFiscalEletronicoBuilder
   {
      #region Atributos

      /// <summary>
      /// Created on the first GetInstance call and shared by every caller, so the coupon and
      /// parameters set last stay in place until overwritten.
      /// </summary>
      private static FormasPagamentoCupomFiscalEletronicoBuilder _instance;

      #endregion

      #region Construtores

      private FormasPagamentoCupomFiscalEletronicoBuilder() { }

      #endregion

      #region Propriedades

      /// <summary>
      /// Set through ComDocumentoFiscal; Build reads it as the movement whose payments become
      /// lines.
      /// </summary>
      public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
      public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

      #endregion

      #region Métodos

      #region Privados

      /// <summary>
      /// Builds one line per card transaction, one per voucher entry and one per other payment,
      /// following the order of the coupon's payments.
      /// </summary>
      private IEnumerable<Fpc> ObterLinhasFormaPagamento(IMovimentacaoPagamento cfe)
      {

         IEnumerable<ItemPagamento> pagamentos;
         // A null Parametros or FortesFiscal throws here, so ComParametros must run before Build.
         switch (Parametros.FortesFiscal.GerarRegistroOutrosValoresEFormasPagamento)
         {
            // This setting yields no lines at all for the coupon.
            case GerarRegistroOutrosValoresEFormasPagamento.GerarApenasEmCuponsFiscaisEletronicos:
               return Enumerable.Empty<Fpc>();
            case GerarRegistroOutrosValoresEFormasPagamento.AgruparCartoes:
               // Only payments whose kind is a card pass this filter; vouchers and other payments
               // are dropped.
               pagamentos = cfe.Pagamentos.Where(x => x.EspeciePagamento.EspecieRecebimento.Is<Cartao>());
               break;
            default:
               pagamentos = cfe.Pagamentos;
               break;
         }

         var linhasFpc = new List<Fpc>();
         foreach (var itemPagamento in pagamentos)
         {
            if (itemPagamento is IItemPagamentoCartao)
            {
               var itemPagamentoCartao = itemPagamento as IItemPagamentoCartao;

               foreach (var informacaoTransacao in itemPagamentoCartao.InformacoesTransacaoRelatorio)
               {
                  string bandeira = string.Empty;

                  if (informacaoTransacao.Pessoa.IsNotNull())
                     ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(informacaoTransacao.Pessoa.PessoaReferencia.ToString());

                  var fpc = Fpc.Criar()
                     .ComCodigoEspeciePagamento(itemPagamentoCartao.EspeciePagamento.Codigo)
                     .ComValor(cfe.Pagamentos.Count() == 1 ? cfe.Total : informacaoTransacao.ValorTotal)
                     .ComAdministradoraCartao(informacaoTransacao.Pessoa?.PessoaReferencia.Increment ?? 0)
                     .ComCodigoAutorizacao(informacaoTransacao.CodigoAutorizacaoTransacao)
                     .ComDebito(informacaoTransacao.Debito);

                  // Only POS or TEF transactions set a flag code, formatted as two digits.
                  informacaoTransacao.ToDo<InformacaoTransacaoPos>(pos => bandeira = pos.ObterCodigoTipoBandeiraNfce().ToString("00"));
                  informacaoTransacao.ToDo<InformacaoTransacaoTef>(tef => bandeira = tef.ObterCodigoTipoBandeiraNfce().ToString("00"));


                  // Codes 01 to 04 are kept and any other value, including an unset code, is
                  // written as 99; e.g. code 2 gives "02" and is kept, code 7 gives "07" and
                  // becomes 99.
                  fpc = fpc.ComBandeira(bandeira == "01" || bandeira == "02" || bandeira == "03" || bandeira == "04" ? bandeira : "99");

                  linhasFpc.Add(fpc);
               }
            }
            else if (itemPagamento is ItemPagamentoVale)
            {
               var vale = itemPagamento as ItemPagamentoVale;

               // Each voucher entry gets the full coupon total rather than a share of it, and
               // always flag 99.
               linhasFpc.AddRange(vale.InformacoesVales.Select(informacaoVale =>
                  Fpc.Criar()
                     .ComCodigoEspeciePagamento(vale.EspeciePagamento.Codigo)
                     .ComValor(cfe.Total)
                     .ComcodigoTipoVale(informacaoVale.Codigo)
                     .ComBandeira("99")));
            }
            else
            {
               // Payments that are neither card nor voucher use the typed value and carry no flag.
               var fpc = Fpc.Criar()
                  .ComCodigoEspeciePagamento(itemPagamento.EspeciePagamento.Codigo)
                  .ComValor(itemPagamento.ValorDigitado)
                  .ComBandeira(null)
                  .ComCodigoEspeciePagamento(itemPagamento.EspeciePagamento.Codigo);

               linhasFpc.Add(fpc);
            }
         }

         return linhasFpc;
      }

      #endregion

      #region Públicos

      /// <summary>
      /// Creates the instance on the first call and returns that same one on every later call.
      /// </summary>
      public static FormasPagamentoCupomFiscalEletronicoBuilder GetInstance()
      {
         return _instance ?? (_instance = new FormasPagamentoCupomFiscalEletronicoBuilder());
      }

      public virtual FormasPagamentoCupomFiscalEletronicoBuilder ComDocumentoFiscal(CupomFiscalEletronico cupomFiscalEletronico)
      {
         CupomFiscalEletronico = cupomFiscalEletronico;
         return this;
      }

      public virtual FormasPagamentoCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
      {
         Parametros = parametros;
         return this;
      }

      /// <summary>
      /// Returns the lines for the coupon held at call time; changing the coupon or parameters and
      /// calling again gives new lines.
      /// </summary>
      public virtual IEnumerable<Fpc> Build()
      {
         var listaLinhas = ObterLinhasFormaPagamento(CupomFiscalEletronico);

         return listaLinhas;
      }

      #endregion

      #endregion
   }
}
