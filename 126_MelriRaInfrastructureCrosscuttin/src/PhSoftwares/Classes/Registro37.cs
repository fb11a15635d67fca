/*
 * Holds the amounts of a type 37 record and turns them into one line of text. Criar gives an empty
 * instance whose amounts start at 0. Each Com method writes one amount and returns a new copy made
 * by Build, so calls can be chained. ObterLinha then writes "37" followed by each amount through
 * Formatos.FormatarNumerico, in a fixed order that differs from the order the properties are
 * declared in, with two blank segments in the line. The amounts are only kept and formatted; none
 * is derived from another.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

/// <summary>
///     Registro 37
/// </summary>
public class Registro37 : IRegistro
{
    /// <summary>
    /// Fixed record code that ObterLinha writes first. It is expression-bodied, so neither the
    /// constructors nor the Com methods can change it.
    /// </summary>
    public string Tipo => "37";

    /// <summary>
    ///     01- Revenda de mercadorias
    /// </summary>
    public decimal RevendaMercadorias { get; protected set; }

    /// <summary>
    ///     02- Mercadorias Industrializadas pelo Próprio Contribuinte
    /// </summary>
    public decimal MercadoriasIndustrializadasPeloContribuinte { get; protected set; }

    /// <summary>
    ///     03- Locação de bens móveis
    /// </summary>
    public decimal LocacaoBensMoveis { get; protected set; }

    /// <summary>
    ///     04- Anexo III
    /// </summary>
    public decimal ServicosAnexoIII { get; protected set; }

    /// <summary>
    ///     05- Anexo IV
    /// </summary>
    public decimal ServicosAnexoIV { get; protected set; }

    /// <summary>
    ///     06- Anexo V
    /// </summary>
    public decimal ServicosAnexoV { get; protected set; }

    /// <summary>
    ///     07- Transp., Comunic.
    /// </summary>
    public decimal TranspComunicacoes { get; protected set; }

    /// <summary>
    ///     08- Escritórios Contábeis
    /// </summary>
    public decimal EscritoriosContabeis { get; protected set; }

    /// <summary>
    ///     09- Revenda de Mercadorias(somente ST de ICMS)
    /// </summary>
    public decimal StRevendaMercadoriasIcms { get; protected set; }

    /// <summary>
    /// Written as the tenth amount of the line, right after StRevendaMercadoriasIcms. It is set
    /// through ComStRevendaMercadoriasPisCofins and carried over by Build like the documented
    /// amounts.
    /// </summary>
    public decimal StRevendaMercadoriasPisCofins { get; protected set; }

    /// <summary>
    ///     10 Substituição Tributária para Mercadorias Industrializadas pelo Próprio Contribuinte (Primeira Parte Débito) – Só
    ///     ST de ICMS
    /// </summary>
    public decimal StMercadoriasIndContribuinteIcms { get; protected set; }

    /// <summary>
    ///     11- Substituição Tributária para Mercadorias Industrializadas pelo Próprio Contribuinte (Segunda Parte – Crédito) –
    ///     Somente PIS e COFINS
    /// </summary>
    public decimal StMercadoriasIndContribuintePisCofins { get; protected set; }

    /// <summary>
    ///     13- Anexo III
    /// </summary>
    public decimal ServicosAnexoIIIeV { get; protected set; }

    /// <summary>
    ///     16 iss substituição tributária para Anexo VI (Primeira parte - Débito)
    /// </summary>
    public decimal IssStServicosAnexoVI { get; protected set; }

    /// <summary>
    ///     17 iss de substituição tributária(Anexo III)
    /// </summary>
    public decimal IssStServicosAnexoIII { get; protected set; }

    /// <summary>
    ///     18 iss de substituição tributária(ANEXO IV)
    /// </summary>
    public decimal IssStServicosAnexoIV { get; protected set; }

    /// <summary>
    ///     19 iss de substituição tributária(ANEXO V)
    /// </summary>
    public decimal IssStServicosAnexoV { get; protected set; }

    /// <summary>
    ///     20 de substituição tributária de transporte e comunicação
    /// </summary>
    public decimal StTranspComunicacoes { get; protected set; }

    /// <summary>
    ///     21 Mercadorias Industrializadas pelo Próprio Contribuinte com ISS.
    /// </summary>
    public decimal MercadoriasIndustrializadasPeloContribuinteComIss { get; protected set; }

    /// <summary>
    ///     22 Substituição Tributária para mercadorias Industrializadas pelo Próprio Contribuinte com ISS. Somente ST de ISS
    /// </summary>
    public decimal StMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss { get; protected set; }

    /// <summary>
    ///     23 Substituição Tributária para Mercadorias Industrializadas pelo Próprio Contribuinte com ISS(Segunda Parte Crédito).
    ///     Somente pis e cofins
    /// </summary>
    public decimal StMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins { get; protected set; }

    /// <summary>
    ///     24 Substituição Tributária para Mercadorias Industrializadas pelo Próprio Contribuinte com ISS(segunda parte
    ///     Crédito).
    /// </summary>
    public decimal StMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins { get; protected set; }

    public decimal IssStServicosAnexoIIIeV { get; protected set; }

    public decimal StMercadoriasIndContribuinteIcmsPisCofins { get; protected set; }

    public decimal StRevendaMercadoriasIcmsPisCofins { get; protected set; }

    /// <summary>
    /// The only public way to get an instance, since both constructors are private. Every amount
    /// starts at the decimal default of 0, so any amount never given to a Com method is written to
    /// the line as zero.
    /// </summary>
    public static Registro37 Criar() => new();

    /// <summary>
    /// Reached only through Criar. It leaves every property at its default.
    /// </summary>
    private Registro37()
    {
    }

    /// <summary>
    /// Reached only from Build, which passes the current values by position. All parameters are
    /// decimal, so swapping two of them, here or in Build, still compiles but puts amounts in the
    /// wrong properties and in the wrong slots of the line.
    /// </summary>
    private Registro37(decimal revendamercadorias,
                       decimal mercadoriasindustrializadaspelocontribuinte,
                       decimal locacaobensmoveis,
                       decimal servicosanexoiii,
                       decimal servicosanexoiv,
                       decimal servicosanexov,
                       decimal transpcomunicacoes,
                       decimal escritorioscontabeis,
                       decimal strevendamercadoriasicms,
                       decimal strevendamercadoriaspiscofins,
                       decimal stmercadoriasindcontribuinteicms,
                       decimal stmercadoriasindcontribuintepiscofins,
                       decimal servicosanexovi,
                       decimal issstservicosanexovi,
                       decimal issstservicosanexoiii,
                       decimal issstservicosanexoiv,
                       decimal issstservicosanexov,
                       decimal sttranspcomunicacoes,
                       decimal mercadoriasindustrializadaspelocontribuintecomiss,
                       decimal stmercadoriasindustrializadaspelocontribuintecomisssomenteiss,
                       decimal stmercadoriasindustrializadaspelocontribuintecomisssomentepiscofins,
                       decimal stmercadoriasindustrializadaspelocontribuintecomissparaisspiscofins)
    {
        RevendaMercadorias                                                    = revendamercadorias;
        MercadoriasIndustrializadasPeloContribuinte                           = mercadoriasindustrializadaspelocontribuinte;
        LocacaoBensMoveis                                                     = locacaobensmoveis;
        ServicosAnexoIII                                                      = servicosanexoiii;
        ServicosAnexoIV                                                       = servicosanexoiv;
        ServicosAnexoV                                                        = servicosanexov;
        TranspComunicacoes                                                    = transpcomunicacoes;
        EscritoriosContabeis                                                  = escritorioscontabeis;
        StRevendaMercadoriasIcms                                              = strevendamercadoriasicms;
        StRevendaMercadoriasPisCofins                                         = strevendamercadoriaspiscofins;
        StMercadoriasIndContribuinteIcms                                      = stmercadoriasindcontribuinteicms;
        StMercadoriasIndContribuintePisCofins                                 = stmercadoriasindcontribuintepiscofins;
        // The thirteenth parameter, servicosanexovi, fills ServicosAnexoIIIeV. ComServicosAnexoVI
        // writes the same property, and ObterLinha emits it as the fifteenth amount.
        ServicosAnexoIIIeV                                                    = servicosanexovi;
        IssStServicosAnexoVI                                                  = issstservicosanexovi;
        IssStServicosAnexoIII                                                 = issstservicosanexoiii;
        IssStServicosAnexoIV                                                  = issstservicosanexoiv;
        IssStServicosAnexoV                                                   = issstservicosanexov;
        StTranspComunicacoes                                                  = sttranspcomunicacoes;
        MercadoriasIndustrializadasPeloContribuinteComIss                     = mercadoriasindustrializadaspelocontribuintecomiss;
        StMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss         = stmercadoriasindustrializadaspelocontribuintecomisssomenteiss;
        StMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins   = stmercadoriasindustrializadaspelocontribuintecomisssomentepiscofins;
        StMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins = stmercadoriasindustrializadaspelocontribuintecomissparaisspiscofins;
    }

    /// <summary>
    /// Copies the current amounts into a new instance through the private constructor, in that
    /// constructor's parameter order. Every Com method ends here, so a property added to the class
    /// reaches the returned copies only if it is added both here and to the constructor.
    /// </summary>
    protected Registro37 Build() => new(RevendaMercadorias,
                                        MercadoriasIndustrializadasPeloContribuinte,
                                        LocacaoBensMoveis,
                                        ServicosAnexoIII,
                                        ServicosAnexoIV,
                                        ServicosAnexoV,
                                        TranspComunicacoes,
                                        EscritoriosContabeis,
                                        StRevendaMercadoriasIcms,
                                        StRevendaMercadoriasPisCofins,
                                        StMercadoriasIndContribuinteIcms,
                                        StMercadoriasIndContribuintePisCofins,
                                        ServicosAnexoIIIeV,
                                        IssStServicosAnexoVI,
                                        IssStServicosAnexoIII,
                                        IssStServicosAnexoIV,
                                        IssStServicosAnexoV,
                                        StTranspComunicacoes,
                                        MercadoriasIndustrializadasPeloContribuinteComIss,
                                        StMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss,
                                        StMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins,
                                        StMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins);

    /// <summary>
    /// Every Com method works the same way. It first writes the value on this instance and then
    /// returns a Build copy, so both objects hold the new value afterwards. Example: with r =
    /// Criar() and r2 = r.ComRevendaMercadorias(100m), both r.RevendaMercadorias and
    /// r2.RevendaMercadorias are 100, and r2 is a different object. This value is the first amount
    /// written after "37".
    /// </summary>
    public Registro37 ComRevendaMercadorias(decimal revendamercadorias)
    {
        RevendaMercadorias = revendamercadorias;
        return Build();
    }

    /// <summary>
    /// The second amount in the line. It is separate from
    /// MercadoriasIndustrializadasPeloContribuinteComIss, which is written after the blank segment.
    /// </summary>
    public Registro37 ComMercadoriasIndustrializadasPeloContribuinte(decimal mercadoriasindustrializadaspelocontribuinte)
    {
        MercadoriasIndustrializadasPeloContribuinte = mercadoriasindustrializadaspelocontribuinte;
        return Build();
    }

    /// <summary>
    /// The third amount in the line.
    /// </summary>
    public Registro37 ComLocacaoBensMoveis(decimal locacaobensmoveis)
    {
        LocacaoBensMoveis = locacaobensmoveis;
        return Build();
    }

    /// <summary>
    /// The fourth amount in the line, separate from ServicosAnexoIIIeV and from the ISS
    /// substitution amounts for the same annex.
    /// </summary>
    public Registro37 ComServicosAnexoIII(decimal servicosanexoiii)
    {
        ServicosAnexoIII = servicosanexoiii;
        return Build();
    }

    public Registro37 ComServicosAnexoIV(decimal servicosanexoiv)
    {
        ServicosAnexoIV = servicosanexoiv;
        return Build();
    }

    public Registro37 ComServicosAnexoV(decimal servicosanexov)
    {
        ServicosAnexoV = servicosanexov;
        return Build();
    }

    /// <summary>
    /// The seventh amount in the line. StTranspComunicacoes is set through its own method and
    /// written much later.
    /// </summary>
    public Registro37 ComTranspComunicacoes(decimal transpcomunicacoes)
    {
        TranspComunicacoes = transpcomunicacoes;
        return Build();
    }

    /// <summary>
    /// The eighth amount in the line.
    /// </summary>
    public Registro37 ComEscritoriosContabeis(decimal escritorioscontabeis)
    {
        EscritoriosContabeis = escritorioscontabeis;
        return Build();
    }

    /// <summary>
    /// The ninth amount in the line, followed by StRevendaMercadoriasPisCofins.
    /// </summary>
    public Registro37 ComStRevendaMercadoriasIcms(decimal strevendamercadoriasicms)
    {
        StRevendaMercadoriasIcms = strevendamercadoriasicms;
        return Build();
    }

    public Registro37 ComStRevendaMercadoriasPisCofins(decimal strevendamercadoriaspiscofins)
    {
        StRevendaMercadoriasPisCofins = strevendamercadoriaspiscofins;
        return Build();
    }

    /// <summary>
    /// The twelfth amount in the line. The ICMS and PIS/COFINS parts of this substitution are set
    /// through two separate methods.
    /// </summary>
    public Registro37 ComStMercadoriasIndContribuinteIcms(decimal stmercadoriasindcontribuinteicms)
    {
        StMercadoriasIndContribuinteIcms = stmercadoriasindcontribuinteicms;
        return Build();
    }

    public Registro37 ComStMercadoriasIndContribuintePisCofins(decimal stmercadoriasindcontribuintepiscofins)
    {
        StMercadoriasIndContribuintePisCofins = stmercadoriasindcontribuintepiscofins;
        return Build();
    }

    /// <summary>
    /// Despite its name, this method fills ServicosAnexoIIIeV, which is the fifteenth amount in the
    /// line. IssStServicosAnexoVI, set by the next method, is not written by ObterLinha.
    /// </summary>
    public Registro37 ComServicosAnexoVI(decimal servicosanexovi)
    {
        ServicosAnexoIIIeV = servicosanexovi;
        return Build();
    }

    public Registro37 ComIssStServicosAnexoVI(decimal issstservicosanexovi)
    {
        IssStServicosAnexoVI = issstservicosanexovi;
        return Build();
    }

    /// <summary>
    /// The seventeenth amount in the line. The ISS amounts for annexes III, IV and V follow one
    /// another in that order.
    /// </summary>
    public Registro37 ComIssStServicosAnexoIII(decimal issstservicosanexoiii)
    {
        IssStServicosAnexoIII = issstservicosanexoiii;
        return Build();
    }

    public Registro37 ComIssStServicosAnexoIV(decimal issstservicosanexoiv)
    {
        IssStServicosAnexoIV = issstservicosanexoiv;
        return Build();
    }

    public Registro37 ComIssStServicosAnexoV(decimal issstservicosanexov)
    {
        IssStServicosAnexoV = issstservicosanexov;
        return Build();
    }

    /// <summary>
    /// The last amount before the ten-wide blank segment in the line.
    /// </summary>
    public Registro37 ComStTranspComunicacoes(decimal sttranspcomunicacoes)
    {
        StTranspComunicacoes = sttranspcomunicacoes;
        return Build();
    }

    /// <summary>
    /// The first amount after the blank segment. The three ISS substitution amounts for
    /// manufactured goods follow it in declaration order.
    /// </summary>
    public Registro37 ComMercadoriasIndustrializadasPeloContribuinteComIss(decimal mercadoriasindustrializadaspelocontribuintecomiss)
    {
        MercadoriasIndustrializadasPeloContribuinteComIss = mercadoriasindustrializadaspelocontribuintecomiss;
        return Build();
    }

    public Registro37 ComStMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss(decimal stmercadoriasindustrializadaspelocontribuintecomisssomenteiss)
    {
        StMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss = stmercadoriasindustrializadaspelocontribuintecomisssomenteiss;
        return Build();
    }

    public Registro37 ComStMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins(decimal stmercadoriasindustrializadaspelocontribuintecomisssomentepiscofins)
    {
        StMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins = stmercadoriasindustrializadaspelocontribuintecomisssomentepiscofins;
        return Build();
    }

    /// <summary>
    /// The last amount in the line. Only the four-wide blank segment follows it.
    /// </summary>
    public Registro37 ComStMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins(decimal stmercadoriasindustrializadaspelocontribuintecomissparaisspiscofins)
    {
        StMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins = stmercadoriasindustrializadaspelocontribuintecomissparaisspiscofins;
        return Build();
    }

    /// <summary>
    /// Reads the properties of this instance at the moment of the call, so the line must come from
    /// the object that the last Com call returned. Example: after
    /// r.ComRevendaMercadorias(1m).ComLocacaoBensMoveis(2m), r holds 1 but not 2, because the
    /// second call wrote to the copy. Each amount goes to Formatos.FormatarNumerico with the
    /// arguments 2 and 10. Two FormatarAlfanumerico calls with string.Empty, with arguments 10 and
    /// 4, add blank segments. Reordering the terms changes where each amount lands in the line.
    /// </summary>
    public string ObterLinha()
    {
        return string.Empty +
               Tipo +
               Formatos.FormatarNumerico(RevendaMercadorias,                                                    2, 10) +
               Formatos.FormatarNumerico(MercadoriasIndustrializadasPeloContribuinte,                           2, 10) +
               Formatos.FormatarNumerico(LocacaoBensMoveis,                                                     2, 10) +
               Formatos.FormatarNumerico(ServicosAnexoIII,                                                      2, 10) +
               Formatos.FormatarNumerico(ServicosAnexoIV,                                                       2, 10) +
               Formatos.FormatarNumerico(ServicosAnexoV,                                                        2, 10) +
               Formatos.FormatarNumerico(TranspComunicacoes,                                                    2, 10) +
               Formatos.FormatarNumerico(EscritoriosContabeis,                                                  2, 10) +
               Formatos.FormatarNumerico(StRevendaMercadoriasIcms,                                              2, 10) +
               Formatos.FormatarNumerico(StRevendaMercadoriasPisCofins,                                         2, 10) +
               Formatos.FormatarNumerico(StRevendaMercadoriasIcmsPisCofins,                                     2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndContribuinteIcms,                                      2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndContribuintePisCofins,                                 2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndContribuinteIcmsPisCofins,                             2, 10) +
               Formatos.FormatarNumerico(ServicosAnexoIIIeV,                                                    2, 10) +
               Formatos.FormatarNumerico(IssStServicosAnexoIIIeV,                                               2, 10) +
               Formatos.FormatarNumerico(IssStServicosAnexoIII,                                                 2, 10) +
               Formatos.FormatarNumerico(IssStServicosAnexoIV,                                                  2, 10) +
               Formatos.FormatarNumerico(IssStServicosAnexoV,                                                   2, 10) +
               Formatos.FormatarNumerico(StTranspComunicacoes,                                                  2, 10) +
               Formatos.FormatarAlfanumerico(string.Empty,                                                      10) +
               Formatos.FormatarNumerico(MercadoriasIndustrializadasPeloContribuinteComIss,                     2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndustrializadasPeloContribuinteComIssSomenteIss,         2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndustrializadasPeloContribuinteComIssSomentePisCofins,   2, 10) +
               Formatos.FormatarNumerico(StMercadoriasIndustrializadasPeloContribuinteComIssParaIssPisCofins, 2, 10) +
               Formatos.FormatarAlfanumerico(string.Empty,                                                      4);
    }
}
