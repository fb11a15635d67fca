/*
 * Abstract generic base for the type 21 record of the accounting transfer file. It holds a
 * document's monetary values (accounting value, freight, insurance, other expenses, discount,
 * retained ICMS ST, five breakdowns of the accounting value, PIS/COFINS and credit-related
 * amounts) plus the debit and credit cost centres. The type parameter is the derived class itself,
 * so Criar and every Com method return the derived type and chaining keeps it. Each Com method
 * sets one property on the current instance and returns whatever the derived Build creates; no
 * line formatting is done here.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
/// Classe de construção do Registro21 do arquivo para transferência de lançamentos contábeis.
/// </summary>
public abstract class Registro21<T>
    where T : Registro21<T>, new()
    {
        #region Construtores

        /// <summary>
        /// Each derived class implements this. It must pass every value to the protected
        /// constructor in the constructor's order, or the copy returned by a Com method loses
        /// whatever was left out.
        /// </summary>
        protected abstract T Build();

        /// <summary>
        /// Serves the derived parameterless constructors, which the new() constraint on T requires
        /// for Criar.
        /// </summary>
        protected Registro21()
        {
        }

        /// <summary>
        /// Takes the 21 stored values in the same order as the properties. CodigoAntecipacaoIcms
        /// and TipoIcmsStRetido are not included because they are fixed.
        /// </summary>
        protected Registro21(
            decimal valorcontabil,
            decimal frete,
            decimal seguro,
            decimal outrasdespesas,
            decimal descontoglobal,
            decimal basecalculoicmsstretido,
            decimal valoricmsstretido,
            decimal desmembravalorcontabil1,
            decimal desmembravalorcontabil2,
            decimal desmembravalorcontabil3,
            decimal desmembravalorcontabil4,
            decimal desmembravalorcontabil5,
            decimal piscofins,
            decimal apropriacaocreditoativoimobilizado,
            decimal ressarcimentosubstituicaotributaria,
            decimal transferenciacredito,
            decimal complementovalornficms,
            decimal serviconaotributado,
            decimal abatimentonaotributado,
            string centrocustosdebito,
            string centrocustoscredito
            )
        {
            ValorContabil = valorcontabil;
            Frete = frete;
            Seguro = seguro;
            OutrasDespesas = outrasdespesas;
            DescontoGlobal = descontoglobal;
            BaseCalculoIcmsStRetido = basecalculoicmsstretido;
            ValorIcmsStRetido = valoricmsstretido;
            DesmembraValorContabil1 = desmembravalorcontabil1;
            DesmembraValorContabil2 = desmembravalorcontabil2;
            DesmembraValorContabil3 = desmembravalorcontabil3;
            DesmembraValorContabil4 = desmembravalorcontabil4;
            DesmembraValorContabil5 = desmembravalorcontabil5;
            PisCofins = piscofins;
            ApropriacaoCreditoAtivoImobilizado = apropriacaocreditoativoimobilizado;
            RessarcimentoSubstituicaoTributaria = ressarcimentosubstituicaotributaria;
            TransferenciaCredito = transferenciacredito;
            ComplementoValorNfIcms = complementovalornficms;
            ServicoNaoTributado = serviconaotributado;
            AbatimentoNaoTributado = abatimentonaotributado;
            CentroCustosDebito = centrocustosdebito;
            CentroCustosCredito = centrocustoscredito;
        }

        #endregion
    #region Propriedades

    /// <summary>
    /// Record tag "21". Unlike the other record classes, this type does not implement IRegistro and
    /// has no ObterLinha of its own.
    /// </summary>
    public string Tipo => "21";
    
    public decimal ValorContabil { get; protected set; }

    public decimal Frete { get; protected set; }

    public decimal Seguro { get; protected set; }

    public decimal OutrasDespesas { get; protected set; }

    public decimal DescontoGlobal { get; protected set; }

    public decimal BaseCalculoIcmsStRetido { get; protected set; }

    public decimal ValorIcmsStRetido { get; protected set; }

    /// <summary>
    /// Fixed at zero; no setter or constructor parameter can change it.
    /// </summary>
    public int CodigoAntecipacaoIcms => 0;

    /// <summary>
    /// Fixed at "O" for every instance.
    /// </summary>
    public string TipoIcmsStRetido => "O";

    /// <summary>
    /// The five breakdown values are stored independently, and nothing here checks that they add up
    /// to ValorContabil.
    /// </summary>
    public decimal DesmembraValorContabil1 { get; protected set; }

    public decimal DesmembraValorContabil2 { get; protected set; }

    public decimal DesmembraValorContabil3 { get; protected set; }

    public decimal DesmembraValorContabil4 { get; protected set; }

    public decimal DesmembraValorContabil5 { get; protected set; }

    public decimal PisCofins { get; protected set; }

    public decimal ApropriacaoCreditoAtivoImobilizado { get; protected set; }

    public decimal RessarcimentoSubstituicaoTributaria { get; protected set; }

    public decimal TransferenciaCredito { get; protected set; }

    public decimal ComplementoValorNfIcms { get; protected set; }

    public decimal ServicoNaoTributado { get; protected set; }

    public decimal AbatimentoNaoTributado { get; protected set; }

    public string CentroCustosDebito { get; protected set; }

    public string CentroCustosCredito { get; protected set; }

    #endregion

    #region Métodos

    /// <summary>
    /// Calls new T() through the constraint. The result holds zero in every decimal and null in
    /// both cost-centre strings, unless the derived constructor sets them.
    /// </summary>
    public static T Criar() => new T();

    /// <summary>
    /// Sets the value on this instance and returns the derived Build result, so when Build copies,
    /// both the receiver and the returned object hold the new amount; the other Com methods follow
    /// the same pattern.
    /// </summary>
    public T ComValorContabil(decimal valorcontabil)
    {
        ValorContabil = valorcontabil;
        return Build();
    }

    public T ComFrete(decimal frete)
    {
        Frete = frete;
        return Build();
    }

    public T ComSeguro(decimal seguro)
    {
        Seguro = seguro;
        return Build();
    }

    public T ComOutrasDespesas(decimal outrasdespesas)
    {
        OutrasDespesas = outrasdespesas;
        return Build();
    }

    public T ComDescontoGlobal(decimal descontoglobal)
    {
        DescontoGlobal = descontoglobal;
        return Build();
    }

    public T ComBaseCalculoIcmsStRetido(decimal basecalculoicmsstretido)
    {
        BaseCalculoIcmsStRetido = basecalculoicmsstretido;
        return Build();
    }

    public T ComValorIcmsStRetido(decimal valoricmsstretido)
    {
        ValorIcmsStRetido = valoricmsstretido;
        return Build();
    }

    public T ComDesmembraValorContabil1(decimal desmembravalorcontabil1)
    {
        DesmembraValorContabil1 = desmembravalorcontabil1;
        return Build();
    }

    public T ComDesmembraValorContabil2(decimal desmembravalorcontabil2)
    {
        DesmembraValorContabil2 = desmembravalorcontabil2;
        return Build();
    }

    public T ComDesmembraValorContabil3(decimal desmembravalorcontabil3)
    {
        DesmembraValorContabil3 = desmembravalorcontabil3;
        return Build();
    }

    public T ComDesmembraValorContabil4(decimal desmembravalorcontabil4)
    {
        DesmembraValorContabil4 = desmembravalorcontabil4;
        return Build();
    }

    public T ComDesmembraValorContabil5(decimal desmembravalorcontabil5)
    {
        DesmembraValorContabil5 = desmembravalorcontabil5;
        return Build();
    }

    public T ComPisCofins(decimal piscofins)
    {
        PisCofins = piscofins;
        return Build();
    }

    public T ComApropriacaoCreditoAtivoImobilizado(decimal apropriacaocreditoativoimobilizado)
    {
        ApropriacaoCreditoAtivoImobilizado = apropriacaocreditoativoimobilizado;
        return Build();
    }

    public T ComRessarcimentoSubstituicaoTributaria(decimal ressarcimentosubstituicaotributaria)
    {
        RessarcimentoSubstituicaoTributaria = ressarcimentosubstituicaotributaria;
        return Build();
    }

    public T ComTransferenciaCredito(decimal transferenciacredito)
    {
        TransferenciaCredito = transferenciacredito;
        return Build();
    }

    public T ComComplementoValorNfIcms(decimal complementovalornficms)
    {
        ComplementoValorNfIcms = complementovalornficms;
        return Build();
    }

    public T ComServicoNaoTributado(decimal serviconaotributado)
    {
        ServicoNaoTributado = serviconaotributado;
        return Build();
    }

    public T ComAbatimentoNaoTributado(decimal abatimentonaotributado)
    {
        AbatimentoNaoTributado = abatimentonaotributado;
        return Build();
    }

    /// <summary>
    /// Cost centres are stored as given, with no trimming or length check here.
    /// </summary>
    public T ComCentroCustosDebito(string centrocustosdebito)
    {
        CentroCustosDebito = centrocustosdebito;
        return Build();
    }

    public T ComCentroCustosCredito(string centrocustoscredito)
    {
        CentroCustosCredito = centrocustoscredito;
        return Build();
    }

    #endregion
}
