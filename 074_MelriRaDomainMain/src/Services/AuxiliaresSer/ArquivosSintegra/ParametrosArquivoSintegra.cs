/*
 * Holds the options for producing a Sintegra file: the period, purpose, state, which register
 * types to emit and how some values are written. Instances come only from the static Criar, whose
 * private constructor first runs PopularValoresPadroes; callers then chain the Com methods, each
 * of which assigns one property on that same instance and returns it. Dates are normalized on the
 * way in: the start is cut to midnight, while both end dates go through HelperDate.ToFinalDia.
 * With private setters, code outside the class can change the values only through this chain.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public partial class ParametrosArquivoSintegra
    {
        public virtual DateTime DataInicial { get; private set; }
        public virtual DateTime DataFinal { get; private set; }
        public virtual Finalidade Finalidade { get; private set; }
        public virtual UF UFArquivo { get; private set; }
        public virtual bool GerarRegistro51 { get; private set; }
        public virtual bool GerarRegistro53 { get; private set; }
        public virtual bool GerarRegistro61 { get; private set; }
        public virtual bool GerarRegistro60D { get; private set; }
        public virtual bool GerarRegistro60I { get; private set; }
        public virtual bool GerarRegistro60R { get; private set; }
        public virtual bool GerarRegistro85e86 { get; private set; }
        public virtual bool GerarRegistro88Ean { get; private set; }
        /// <summary>
        /// The Registro74 settings below are independent of one another: setting the value kind,
        /// the date or the zero/negative stock flag does not turn GerarRegistro74 on, and turning
        /// it on does not set them.
        /// </summary>
        public virtual bool GerarRegistro74 { get; private set; }
        public virtual ValorEscriturarInventario ValorEscriturarRegistro74 { get; private set; }
        public virtual DateTime DataRegistro74 { get; private set; }
        public virtual bool GerarProdutosEstoqueZeradoNegativoRegistro74 { get; private set; }
        public virtual bool ZerarValoresIcmsEntradas { get; private set; }
        public virtual bool EscriturarReducaoComoIsentoNaoTributado { get; private set; }
        public virtual bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 { get; private set; }
        public virtual bool EscriturarFcpNoRegistro54 { get; private set; }
        public virtual bool EscriturarPisCofinsNoRegistro54 { get; private set; }

        #region Construtor

        /// <summary>
        /// Being private, the constructor can be reached only through Criar. PopularValoresPadroes
        /// runs before any Com call, so a later chained call overrides what it assigned, and any
        /// property never passed to a Com method keeps that value.
        /// </summary>
        private ParametrosArquivoSintegra()
        {
            this.PopularValoresPadroes();
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Each call builds a new instance, so separate chains never share state.
        /// </summary>
        public static ParametrosArquivoSintegra Criar()
        {
            return new ParametrosArquivoSintegra();
        }

        /// <summary>
        /// The Com methods mutate and return this rather than a copy, so every reference to one
        /// instance sees each change.
        /// </summary>
        public virtual ParametrosArquivoSintegra ComDataInicial(DateTime dataInicial)
        {
            // DateTime.Date keeps the day and Kind but drops the time; a value at 14:30 becomes
            // 00:00 of that same day, making the start an inclusive lower bound.
            this.DataInicial = dataInicial.Date;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComDataFinal(DateTime dataFinal)
        {
            // The end bound uses ToFinalDia instead of Date, so the two bounds are normalized
            // differently; swapping these calls changes which records fall inside the period.
            this.DataFinal = HelperDate.ToFinalDia(dataFinal);

            return this;
        }

        public virtual ParametrosArquivoSintegra ComFinalidade(Finalidade finalidade)
        {
            // The enum value is stored as given; nothing here checks it against the defined
            // members.
            this.Finalidade = finalidade;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComUFArquivo(UF ufArquivo)
        {
            // The UF object is stored as passed, and a null is not rejected at this point.
            this.UFArquivo = ufArquivo;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro51(bool gerarRegistro51)
        {
            this.GerarRegistro51 = gerarRegistro51;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro53(bool gerarRegistro53)
        {
            this.GerarRegistro53 = gerarRegistro53;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro61(bool gerarRegistro61)
        {
            this.GerarRegistro61 = gerarRegistro61;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro60D(bool gerarRegistro60D)
        {
            this.GerarRegistro60D = gerarRegistro60D;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro60I(bool gerarRegistro60I)
        {
            this.GerarRegistro60I = gerarRegistro60I;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro60R(bool gerarRegistro60R)
        {
            this.GerarRegistro60R = gerarRegistro60R;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro85e86(bool gerarRegistro85e86)
        {
            this.GerarRegistro85e86 = gerarRegistro85e86;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro88Ean(bool gerarRegistro88Ean)
        {
            this.GerarRegistro88Ean = gerarRegistro88Ean;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarRegistro74(bool gerarRegistro74)
        {
            this.GerarRegistro74 = gerarRegistro74;

            return this;
        }

        /// <summary>
        /// Stored even when GerarRegistro74 is false.
        /// </summary>
        public virtual ParametrosArquivoSintegra ComValorEscriturarRegistro74(ValorEscriturarInventario valorEscriturarRegistro74)
        {
            this.ValorEscriturarRegistro74 = valorEscriturarRegistro74;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarProdutosEstoqueZeradoNegativoRegistro74(bool gerarProdutosEstoqueZeradoNegativoRegistro74)
        {
            this.GerarProdutosEstoqueZeradoNegativoRegistro74 = gerarProdutosEstoqueZeradoNegativoRegistro74;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComDataRegistro74(DateTime dataRegistro74)
        {
            // Normalized the same way as DataFinal, but nothing here ties this date to the
            // DataInicial–DataFinal period.
            this.DataRegistro74 = HelperDate.ToFinalDia(dataRegistro74);

            return this;
        }

        public virtual ParametrosArquivoSintegra ComZerarValoresIcmsEntradas(bool zerarValoresIcmsEntradas)
        {
            this.ZerarValoresIcmsEntradas = zerarValoresIcmsEntradas;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComEscriturarReducaoComoIsentoNaoTributado(bool escriturarReducaoComoIsentoNaoTributado)
        {
            this.EscriturarReducaoComoIsentoNaoTributado = escriturarReducaoComoIsentoNaoTributado;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComGerarValorTotalDiarioComoIsentoNaoTributadoRegistro61(bool gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61)
        {
            this.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;

            return this;
        }

        public virtual ParametrosArquivoSintegra ComEscriturarFcpNoRegistro54(bool escriturarFcpNoRegistro54)
        {
            this.EscriturarFcpNoRegistro54 = escriturarFcpNoRegistro54;

            return this;
        }

        /// <summary>
        /// Call order among different Com methods does not affect the result; when the same method
        /// is called twice, the last value wins, e.g. passing true then false leaves this flag
        /// false.
        /// </summary>
        public virtual ParametrosArquivoSintegra ComEscriturarPisCofinsNoRegistro54(bool escriturarPisCofinsNoRegistro54)
        {
            this.EscriturarPisCofinsNoRegistro54 = escriturarPisCofinsNoRegistro54;

            return this;
        }

        #endregion
    }
}
