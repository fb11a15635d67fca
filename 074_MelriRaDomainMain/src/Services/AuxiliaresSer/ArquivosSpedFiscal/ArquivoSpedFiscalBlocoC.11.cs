/*
 * Fills the SPED Fiscal block C child records of one fiscal document: C101 interstate ICMS totals,
 * C114 referenced coupons, C130 ISS values, C140 payment title, C141 installments and C160
 * transport vehicle. Each method has the document's RegistroC100 (or a C110 or C140 under it)
 * create a child record, then copies values from the document, its movement, financial data or
 * vehicle into that record's fields. GerarRegistroC141 writes under the C140 that hangs on the
 * same C100, which in this code is created by GerarRegistroC140.
 */
using System;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        /// <summary>
        /// Returns early on a null document, or when detailed C170 is chosen, the company's main
        /// address is in PR and the profile is not A; otherwise it creates the C101 under the C100
        /// and fills it.
        /// </summary>
        public void GerarRegistroC100(DocumentoFiscal nota,
            List<Movimentacao> movimentacoesNotasFiscaisPeriodo,
            ParametrosArquivoSpedFiscal parametros)
        {
            if (HelperObject.IsNull(nota))
                return;

            // The movement is matched by access key, and its company address is read only when the
            // detailed C170 option is set, because && short-circuits.
            var movimentacaoDestaNota = movimentacoesNotasFiscaisPeriodo.FirstOrDefault(x => x.ObterChaveAcesso() == nota.ObterChaveAcesso());

            if (parametros.RegistroC100eC170 == RegistroC100eC170.C170Detalhado
                && !HelperString.IsNullOrEmpty(movimentacaoDestaNota.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla)
                && movimentacaoDestaNota.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla == "PR"
                && parametros.PerfilSpedFiscal != PerfilSpedFiscal.PerfilA)
                return;

            // The C101 has to exist before the call below, which throws when the record is null.
            nota.RegistroC100.CriarRegistroC101();

            AdicionarIcmsDestinatarioAoRegistroC101(nota.RegistroC100.RegistroC101, nota, parametros);
        }

        #region ICMS Destinatario

        /// <summary>
        /// Under profile A the C101 stays created but its three values are not filled.
        /// </summary>
        private void AdicionarIcmsDestinatarioAoRegistroC101(IRegistroC101 registroC101, DocumentoFiscal nota, ParametrosArquivoSpedFiscal parametrosArquivoSpedFiscal)
        {
            if (registroC101 == null)
                throw new Exception("Registro C101 não foi informado!");

            if (parametrosArquivoSpedFiscal.PerfilSpedFiscal == PerfilSpedFiscal.PerfilA) return;

            // The document is cast to DocumentoFiscalEletronico, so a document of another type
            // throws InvalidCastException here.
            decimal totalIcmsUfRemetente = ((DocumentoFiscalEletronico)nota).TotalIcmsUfRemetente;
            decimal totalIcmsUfDestinatario = ((DocumentoFiscalEletronico)nota).TotalIcmsUfDestinatario;
            decimal totalFundoCombatePobrezaUfDestinatario = ((DocumentoFiscalEletronico)nota).TotalFundoCombatePobrezaUfDestinatario;

            registroC101.VL_FCP_UF_DEST = totalFundoCombatePobrezaUfDestinatario;
            registroC101.VL_ICMS_UF_DEST = totalIcmsUfDestinatario;
            registroC101.VL_ICMS_UF_REM = totalIcmsUfRemetente;
        }

        #endregion

        #region RegistroC114

        /// <summary>
        /// Builds the C114 through the C110, copies the referenced coupon's model, serial, COO, ECF
        /// number and date, appends it to the C110 and returns it.
        /// </summary>
        private static IRegistroC114 CriarRegistroC114(IRegistroC110 registroC110, CupomFiscalReferenciado cupomFiscalReferenciado)
        {
            IRegistroC114 registroC114 = registroC110.CriarRegistroC114();

            registroC114.COD_MOD = cupomFiscalReferenciado.Modelo;
            registroC114.ECF_FAB = cupomFiscalReferenciado.NumeroFabricacaoEcf;
            registroC114.NUM_DOC = cupomFiscalReferenciado.NumeroCoo;
            registroC114.ECF_CX = cupomFiscalReferenciado.NumeroEcf;
            registroC114.DT_DOC = cupomFiscalReferenciado.DataEmissaoCupomFiscal;

            registroC110.AdicionarRegistroC114(registroC114);

            return registroC114;
        }

        #endregion
        #region RegistroC130

        public void GerarRegistroC130(DocumentoFiscal notaFiscal)
        {
            if (notaFiscal == null)
                throw new Exception("Nota fiscal não foi informada!");

            // Creation depends on the C130 flag, yet a C130 already on the C100 is still filled
            // when the flag is off.
            if (notaFiscal.ParametrosArquivoSpedFiscal.EscriturarRegistroC130)
                notaFiscal.RegistroC100.CriarRegistroC130();

            // Nothing is written when there is no C130 or the document's ISS total is zero or
            // negative.
            if (HelperObject.IsNull(notaFiscal.RegistroC100.RegistroC130))
                return;
            else if (((DocumentoAuxiliar) notaFiscal).TotalIss <= 0)
                return;

            var registroC130 = notaFiscal.RegistroC100.RegistroC130;

            // Both values depend on the ISS base: with base 150 and services 200, VL_SERV_NT is
            // 200 and VL_BC_ISSQN 150; with base 0 both are 0.
            registroC130.VL_SERV_NT =
                notaFiscal.TotalBaseCalculoIss > 0
                    ? ((Movimentacao) notaFiscal).TotalServicos
                    : 0;
            registroC130.VL_BC_ISSQN = notaFiscal.TotalBaseCalculoIss > 0
                ? notaFiscal.TotalBaseCalculoIss
                : 0;
        }

        #endregion

        #region RegistroC140

        /// <summary>
        /// The C140 is created under the same EscriturarRegistroC130 flag as the C130.
        /// </summary>
        public void GerarRegistroC140(DocumentoFiscal notaFiscal)
        {
            if (notaFiscal.ParametrosArquivoSpedFiscal.EscriturarRegistroC130)
                notaFiscal.RegistroC100.CriarRegistroC140();

            var registroC140 = notaFiscal.RegistroC100.RegistroC140;

            // With no payment type the C140 keeps its default field values.
            if (notaFiscal.PagamentoRecebimento == null) return;

            registroC140.IND_EMIT = notaFiscal.EhEmissaoPropria ? EmitenteDoDocumentoFiscal.EmissaoPropria : EmitenteDoDocumentoFiscal.PorContraInteressado;
            // Only ValorFiscalDevido gives a duplicata; every other payment type becomes Outros.
            registroC140.IND_TIT = notaFiscal.PagamentoRecebimento == PagamentoRecebimento.ValorFiscalDevido ? TipoDeTituloDeCredito.Duplicata : TipoDeTituloDeCredito.Outros;
            registroC140.NUM_TIT = ((Movimentacao) notaFiscal).Numero.ToStringOrEmpty();
            // An empty or null installment list still counts as one installment; with an empty
            // list VL_TIT sums to 0.
            registroC140.QTD_PARC = notaFiscal.Financeiro.Parcelas != null && notaFiscal.Financeiro.Parcelas.Any()
                ? notaFiscal.Financeiro.Parcelas.Count
                : 1;
            registroC140.VL_TIT = notaFiscal.Financeiro.Parcelas.Sum(parcela => parcela.ValorTotal);
        }

        #region RegistroC141

        public void GerarRegistroC141(DocumentoFiscal notaFiscal)
        {
            // The sorted list replaces the document's own list, so later readers also see it by
            // Ordem; orders 3, 1, 2 produce C141 records 1, 2, 3.
            notaFiscal.Financeiro.Parcelas = notaFiscal.Financeiro.Parcelas.OrderBy(x => x.Ordem).ToList();

            foreach (var parcela in notaFiscal.Financeiro.Parcelas)
            {
                IRegistroC141 registroC141 = notaFiscal.RegistroC100.RegistroC140.CriarRegistroC141();

                registroC141.NUM_PARC = parcela.Ordem;
                registroC141.DT_VCTO = parcela.Vencimento;
                registroC141.VL_PARC = parcela.ValorTotal;

                notaFiscal.RegistroC100.RegistroC140.AdicionarRegistroC141(registroC141);
            }
        }
        #endregion


        #endregion

        #region RegistroC160

        public void GerarRegistroC160(DocumentoFiscal notaFiscal)
        {
            notaFiscal.RegistroC100.CriarRegistroC160();
            if (HelperObject.IsNull(notaFiscal.RegistroC100.RegistroC160))
                return;

            var registroC160 = notaFiscal.RegistroC100.RegistroC160;

            // The participant code is the person's reference, or empty when that reference holds
            // its default value.
            registroC160.COD_PART = ((Movimentacao) notaFiscal).Pessoa.PessoaReferencia.ToStringEmptyWhenDefault();

            // Casting to NotaFiscal throws InvalidCastException for any other document type; a
            // missing vehicle, plate or state leaves both fields empty.
            var veiculo = ((NotaFiscal) notaFiscal).Veiculo;

            registroC160.VEIC_ID = HelperObject.IsNotNull(veiculo?.Placa)
                ? veiculo.Placa
                : string.Empty;
            registroC160.UF_ID = HelperObject.IsNotNull(veiculo?.Uf)
                ? veiculo.Uf.Sigla
                : string.Empty;
        }
        #endregion

    }
}
