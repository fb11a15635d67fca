/*
 * Builds the output-movement record 21 for the accounting export from one fiscal document. Criar
 * returns an empty builder. ComNotaFiscal stores the document and returns a fresh builder that
 * carries it. ObterRegistro21 then reads that document's totals into a Registro21<Registro21S>, so
 * ComNotaFiscal must be called before ObterRegistro21.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro21MovimentacaoSaidaBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro21MovimentacaoSaidaBuilder()
        {
        }

        /// <summary>
        /// Used only by Build to put the current document into a new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro21MovimentacaoSaidaBuilder(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
        }

        /// <summary>
        /// The protected setter lets only this class and its subclasses replace the document.
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro21MovimentacaoSaidaBuilder Build()
        {
            return new Registro21MovimentacaoSaidaBuilder(DocumentoFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro21MovimentacaoSaidaBuilder Criar()
        {
            return new Registro21MovimentacaoSaidaBuilder();
        }

        /// <summary>
        /// Assigns the document to this instance as well as to the returned one, so both hold the
        /// same reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro21MovimentacaoSaidaBuilder ComNotaFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return Build();
        }

        /// <summary>
        /// Throws a null reference exception if no document was set. Every IRPJ base and rate,
        /// every split value and every other unmapped amount is written as zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IRegistro ObterRegistro21()
        {
            // PIS and COFINS share one field as their sum, for example 1.65 and 7.60 give 9.25.
            // Transfer credit takes TotalIcms only for a NotaFiscal whose operation nature is
            // Transferencia, and ICMS complement only for one whose issue purpose is
            // NFeComplementar. Otherwise each is 0, and a note meeting both conditions gets the
            // amount in both fields. The credit cost centre comes from ObterCentroCustoCodigoUnico
            // and the debit one stays null.
            return Registro21<Registro21S>
                .Criar()
                .ComValorContabil(DocumentoFiscal.Total)
                .ComFrete(DocumentoFiscal.TotalFrete)
                .ComSeguro(DocumentoFiscal.TotalSeguro)
                .ComOutrasDespesas(DocumentoFiscal.TotalOutrasDespesas)
                .ComDescontoGlobal(DocumentoFiscal.TotalDescontos)
                .ComBaseIrpj1(0)
                .ComAliquotaIrpj1(0)
                .ComBaseIrpj2(0)
                .ComAliquotaIrpj2(0)
                .ComBaseIrpj3(0)
                .ComAliquotaIrpj3(0)
                .ComBaseIrpj4(0)
                .ComAliquotaIrpj4(0)
                .ComBaseIrpj5(0)
                .ComAliquotaIrpj5(0)
                .ComDeducoesSimplesMeEppUf(0)
                .ComDesmembraValorContabil1(0)
                .ComDesmembraValorContabil2(0)
                .ComDesmembraValorContabil3(0)
                .ComDesmembraValorContabil4(0)
                .ComDesmembraValorContabil5(0)
                .ComPisCofins(DocumentoFiscal.TotalPis + DocumentoFiscal.TotalCofins)
                .ComApropriacaoCreditoAtivoImobilizado(0)
                .ComRessarcimentoSubstituicaoTributaria(0)
                .ComTransferenciaCredito(DocumentoFiscal is NotaFiscal &&
                                         DocumentoFiscal.To<NotaFiscal>().NaturezaOperacao is Transferencia
                    ? ((DocumentoAuxiliar) DocumentoFiscal).TotalIcms
                    : 0)
                .ComComplementoValorNfIcms(DocumentoFiscal is NotaFiscal &&
                                           DocumentoFiscal.To<NotaFiscal>().FinalidadeEmissaoNfe is NFeComplementar
                    ? ((DocumentoAuxiliar)DocumentoFiscal).TotalIcms
                    : 0)
                .ComServicoNaoTributado(DocumentoFiscal.TotalServicosNaoTributados)
                .ComAbatimentoNaoTributado(0)
                .ComCentroCustosCredito(DocumentoFiscal.ObterCentroCustoCodigoUnico())
                .ComCentroCustosDebito(null);
        }
    }
}
