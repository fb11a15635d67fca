/*
 * Builds Block C registers of a SPED Fiscal file from voided number ranges and fiscal documents.
 * Each voided number becomes its own C100. C110 carries the tax-authority note, and C113 and C114
 * hang under it for referenced access keys and coupons. C130 holds ISS, IRRF and social security
 * withholding totals. Documents, registers and parameters arrive as object and are cast inside
 * each method, while participants and notes are registered in Block 0 before the C registers that
 * point to them.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region Métodos Estáticos
        
        private static void InutilizacaoNfe(IEnumerable<Inutilizacao> inutilizacoes, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            foreach (var inutilizacao in inutilizacoes)
            {
                // The range is inclusive, so NumeroInicial 10 and NumeroFinal 12 give three C100
                // records numbered 10, 11 and 12; if the final number is below the initial one,
                // nothing is added.
                for (var i = inutilizacao.NumeroInicial; i <= inutilizacao.NumeroFinal; i++)
                {
                    // Each voided number only gets operation, issuer, model, series, number and
                    // situation; no dates, participant or values are set.
                    IRegistroC100 registroC100 = spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.CriarRegistroC100();
                    registroC100.IND_OPER = TipoDeOperacao.SaI;
                    registroC100.IND_EMIT = EmitenteDoDocumentoFiscal.Proprio;
                    registroC100.COD_MOD = inutilizacao.Modelo.ToStringOrEmpty();
                    registroC100.SER = inutilizacao.Serie;
                    registroC100.NUM_DOC = i;
                    registroC100.COD_SIT = SituacaoDoDocumentoFiscal.Inutilizado;
                    spedFiscal.Arquivo.Versao.BlocoC.RegistroC001.AdicionarRegistroC100(registroC100);
                }
            }
        }

        private static bool RegistroC100Ira(object dados, object parametros)
        {
            // Anything that is not an outgoing movement always passes. An outgoing one passes only
            // when the C100/C170 option is not MesmoCfopC190 and the profile is not B. Because of
            // short-circuiting, parametros is cast only for outgoing movements.
            return !dados.Is<IMovimentacaoSaida>() || (((ParametrosArquivoSpedFiscal)parametros).RegistroC100eC170 != RegistroC100eC170.MesmoCfopC190 && ((ParametrosArquivoSpedFiscal)parametros).PerfilSpedFiscal != PerfilSpedFiscal.B);
        }
        
        private static void C110(object nota, object registroC100a, object parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            var docsEletronicos = nota as DocumentoFiscalEletronico;
            // This cast runs before any guard, so a non-IRegistroC100 argument throws even when
            // the note would be skipped.
            var registroC100 = (IRegistroC100)registroC100a;
            var registroC110 = registroC100.CriarRegistroC110();
            // Non-electronic documents, an empty note and profile B all stop here, so no C110,
            // C113 or C114 is produced.
            if (docsEletronicos.IsNull() || string.IsNullOrEmpty(docsEletronicos.ObservacaoInteresseFisco) || ((ParametrosArquivoSpedFiscal)parametros).PerfilSpedFiscal == PerfilSpedFiscal.B)
                return;
            // The note text is registered as a Block 0 0450 entry, and the code it returns links
            // this C110 to that entry.
            registroC110.COD_INF = ArquivoSpedFiscalBloco0.CriarRegistro0450(docsEletronicos.ObservacaoInteresseFisco, spedFiscal);
            registroC110.TXT_COMPL = docsEletronicos.ObservacaoInteresseFisco;
            // A C110 is added only if none already on this C100 has the same COD_INF.
            if (registroC100.RegistroC110.All(__ => __.COD_INF != registroC110.COD_INF))
                registroC100.AdicionarRegistroC110(registroC110);
            // C113 and C114 are filled on the C110 built here, after the add check.
            C113(spedFiscal, nota, registroC110);
            C114(nota, registroC110);
        }

        private static void C113(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, object nota, object registroC110)
        {
            var notaReferente = nota as DocumentoFiscalEletronico;
            if (notaReferente.IsNull()) return;
            // Only access-key references are handled here. Keys with no matching movement are
            // skipped silently.
            foreach (var chaveAcessoReferenciada in notaReferente.DocumentosFiscaisReferenciados.ToListEmptyWhenNull().OfType<ChaveAcessoReferenciada>())
            {
                var notasEntrada = ProcurarMovimentacaoPorChaveAcesso(chaveAcessoReferenciada.ChaveAcesso);
                if (notasEntrada.IsNull()) continue;
                // The participant is registered in 0150 before COD_PART refers to it.
                ArquivoSpedFiscalBloco0.CriarRegistro0150(notasEntrada, spedFiscal);
                var registroC113 = ((IRegistroC110)registroC110).CriarRegistroC113();
                // A purchase note maps to an incoming, third-party document; any other movement
                // maps to an outgoing, own-issued one.
                registroC113.IND_OPER = notasEntrada.Is<NotaFiscalCompra>()
                    ? TipoDeOperacao.EnO
                    : TipoDeOperacao.SaI;
                registroC113.IND_EMIT = notasEntrada.Is<NotaFiscalCompra>()
                    ? EmitenteDoDocumentoFiscal.Terceiros
                    : EmitenteDoDocumentoFiscal.Proprio;
                registroC113.COD_PART = notasEntrada.Pessoa.PessoaReferencia.ToString();
                registroC113.COD_MOD = notasEntrada.To<DocumentoFiscal>()?.Modelo.Modelo;
                registroC113.SER = notasEntrada.To<DocumentoFiscal>()?.Serie;
                registroC113.NUM_DOC = notasEntrada.Numero;
                registroC113.DT_DOC = notasEntrada.DataHoraEmissao;
                registroC113.CHV_DOCe = notasEntrada.ObterChaveAcesso();
                ((IRegistroC110)registroC110).AdicionarRegistroC113(registroC113);
            }
        }

        private static void C114(object nota, object registroC110)
        {
            var docsEletronicos = nota as DocumentoFiscalEletronico;
            if (docsEletronicos.IsNull()) return;
            // Only coupon references produce C114; the cash register field comes from Ordem.
            foreach (var cupomFiscalReferenciado in docsEletronicos.DocumentosFiscaisReferenciados.ToListEmptyWhenNull().OfType<CupomFiscalReferenciado>())
            {
                var registroC114 = (IRegistroC114)((IRegistroC110)registroC110).CriarRegistroC114();
                registroC114.MOD_DOC_ECF = cupomFiscalReferenciado.ModeloDocFiscal;
                registroC114.ECF_FAB = cupomFiscalReferenciado.EcfFab;
                registroC114.ECF_CX = cupomFiscalReferenciado.Ordem;
                registroC114.NUM_DOC = cupomFiscalReferenciado.NumeroDocFiscal;
                registroC114.DT_DOC = cupomFiscalReferenciado.DataEmissao;
                ((IRegistroC110)registroC110).AdicionarRegistroC114(registroC114);
            }
        }

        private static void C130(object notaa, object dadosa, object parametria)
        {
            var nota = notaa as DocumentoFiscal;
            var registroC100 = (IRegistroC100)dadosa;
            var parametros = (ParametrosArquivoSpedFiscal)parametria;
            // Null parameters, a non-DocumentoFiscal note or profile B leave the C100 without a
            // C130.
            if (parametros.IsNull() || nota.IsNull())
                return;
            if (parametros.PerfilSpedFiscal == PerfilSpedFiscal.B)
                return;

            // After the create call, the record is read back through the RegistroC130 property.
            registroC100.CriarRegistroC130();
            var dados = (IRegistroC130)registroC100.RegistroC130;
            // Service value and ISS base are reported only when ISS is positive, otherwise 0.
            dados.VL_SERV_NT = nota.ObterIss().GreaterThan(0)
                ? nota.ObterTotalServicos()
                : 0;
            dados.VL_BC_ISSQN = nota.ObterIss().GreaterThan(0)
                ? nota.ObterBaseCalculoIss()
                : 0;
            dados.VL_ISSQN = nota.ObterIss();
            dados.VL_BC_IRRF = nota.ObterIrTrib().GreaterThan(0)
                ? nota.ObterTotalNotaFiscal()
                : 0;
            // IrTrib is treated as a percentage of the document total. For example, a total of
            // 1000 with IrTrib 1.5 gives 1000 × 0.015 = 15. A null IrTrib yields 0.
            dados.VL_IRRF = nota.ObterTotalNotaFiscal()
                .Multiply(nota.ObterIrTrib()
                    .GetValueOrDefault()
                    .To<decimal>()
                    .Divide(100.To<decimal>()))
                .Round();
            // The social security base is services plus other expenses plus ICMS ST, used only
            // when the withheld INSS is positive.
            dados.VL_BC_PREV = nota.ObterInssRetTrib().GreaterThan(0)
                ? nota.ObterValorServicos() + nota.ObterOutrasDespesas() + nota.ObterIcmsSt()
                : 0;
            dados.VL_PREV = nota.ObterInssRetTrib();
        }
        
        #endregion
    }
}
