/*
 * Turns a NotaFiscal into a "Registro 21" entry record. Criar gives an empty builder,
 * ComNotaFiscal stores the note and returns a new builder that holds it, and ObterRegistro21 maps
 * the note's totals into a Registro21<Registro21E> through a fluent chain. ObterRegistro21 reads
 * NotaFiscal without checking it, so ComNotaFiscal must be called first.
 */
using MelriRa.Application.Main.Dto.Model.RegistrosFiscais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro21MovimentacaoEntradaBuilder
    {
        public virtual NotaFiscal NotaFiscal { get; protected set; }


        /// <summary>
        /// Copies only NotaFiscal into a new instance, so ComNotaFiscal returns a different object
        /// from the one it was called on, and both hold the same note.
        /// </summary>
        protected virtual Registro21MovimentacaoEntradaBuilder Build()
        {
            return new Registro21MovimentacaoEntradaBuilder(NotaFiscal);
        }
        private Registro21MovimentacaoEntradaBuilder()
        {
        }
        private Registro21MovimentacaoEntradaBuilder(NotaFiscal notaFiscal)
        {
            NotaFiscal = notaFiscal;
        }

        /// <summary>
        /// The constructors are private, so this is the only public way to get a builder, and
        /// NotaFiscal starts as null.
        /// </summary>
        public static Registro21MovimentacaoEntradaBuilder Criar()
        {
            return new Registro21MovimentacaoEntradaBuilder();
        }

        public virtual Registro21MovimentacaoEntradaBuilder ComNotaFiscal(NotaFiscal movimentacao)
        {
            NotaFiscal = movimentacao;
            return Build();
        }
        /// <summary>
        /// Fields the note does not supply, such as Funrural and the five split values, are fixed
        /// at zero, and PIS and COFINS go in as one sum (for example 10 + 46 = 56).
        /// </summary>
        public virtual IRegistro ObterRegistro21()
        {
            // The transfer credit and the complement value each get TotalIcms under their own
            // test, so a note that matches both puts TotalIcms in both. The credit cost centre is
            // always null.
            return Registro21<Registro21E>
                        .Criar()
                        .ComValorContabil(NotaFiscal.Total)
                        .ComFrete(NotaFiscal.TotalFrete)
                        .ComSeguro(NotaFiscal.TotalSeguro)
                        .ComOutrasDespesas(NotaFiscal.TotalOutrasDespesas)
                        .ComDescontoGlobal(NotaFiscal.TotalDescontos)
                        .ComValorFunrural(decimal.Zero)
                        .ComBaseCalculoIcmsStRetido(NotaFiscal.TotalBaseCalculoIcmsSubstituicaoTributariaRetido)
                        .ComValorIcmsStRetido(NotaFiscal.ValorIcmsSubstituicaoTributariaRetido)
                        .ComDesmembraValorContabil1(decimal.Zero)
                        .ComDesmembraValorContabil2(decimal.Zero)
                        .ComDesmembraValorContabil3(decimal.Zero)
                        .ComDesmembraValorContabil4(decimal.Zero)
                        .ComDesmembraValorContabil5(decimal.Zero)
                        .ComPisCofins(NotaFiscal.TotalPis + NotaFiscal.TotalCofins)
                        .ComApropriacaoCreditoAtivoImobilizado(decimal.Zero)
                        .ComRessarcimentoSubstituicaoTributaria(decimal.Zero)
                        .ComTransferenciaCredito(NotaFiscal.NaturezaOperacao is Infrastructure.Crosscutting.Model.NaturezasOperacao.Transferencia ? NotaFiscal.TotalIcms : decimal.Zero)
                        .ComComplementoValorNfIcms(NotaFiscal.FinalidadeEmissaoNfe is Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe.NFeComplementar ? NotaFiscal.TotalIcms : decimal.Zero)
                        .ComServicoNaoTributado(NotaFiscal.TotalServicosNaoTributados)
                        .ComAbatimentoNaoTributado(decimal.Zero)
                        .ComCentroCustosCredito(null)
                        .ComCentroCustosDebito(NotaFiscal.ObterCentroCustoCodigoUnico());
        }
    }
}
