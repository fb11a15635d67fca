/*
 * Groups nine automation settings into one configuration group. Reports and fiscal files each get
 * a list of items to generate, a day of the month and a flag for sending to the accountant portal.
 * Three regeneration intervals in minutes cover scale, query terminal and label files. The
 * parameterless constructor fills every setting with a default instance, while the full
 * constructor takes all nine objects ready-made and checks each for null before storing any.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class Automacao : GrupoConfiguracao
{
    /// <summary>
    /// Every property is virtual with a protected setter, so outside code can read the setting
    /// objects but only Automacao or a subclass can replace them.
    /// </summary>
    public virtual RelatoriosGeracaoAutomatica RelatoriosGeracaoAutomatica { get; protected set; }
    public virtual DiaGeracaoAutomatica DiaGeracaoAutomatica { get; protected set; }
    public virtual EnviarRelatoriosParaPortalContador EnviarRelatoriosParaPortalContador { get; protected set; }
    public virtual ArquivosFiscaisGeracaoAutomatica ArquivosFiscaisGeracaoAutomatica { get; protected set; }
    public virtual DiaGeracaoArquivosFiscais DiaGeracaoArquivosFiscais { get; protected set; }
    public virtual EnviarArquivosFiscaisParaPortalContador EnviarArquivosFiscaisParaPortalContador { get; protected set; }
    /// <summary>
    /// The three intervals are Inteiro settings holding minutes, and this class checks no range on
    /// them, so zero or negative values pass through unchanged here.
    /// </summary>
    public virtual IntervaloRegeneracaoBalancaMinutos IntervaloRegeneracaoBalancaMinutos { get; protected set; }
    public virtual IntervaloRegeneracaoTerminalConsultaMinutos IntervaloRegeneracaoTerminalConsultaMinutos { get; protected set; }
    public virtual IntervaloRegeneracaoEtiquetasMinutos IntervaloRegeneracaoEtiquetasMinutos { get; protected set; }

    /// <summary>
    /// Builds a complete default group: each of the nine properties gets a fresh default instance
    /// with its own label, so none of them is null after this constructor.
    /// </summary>
    public Automacao()
    {
        AssertionConcern.AssertArgumentNotNull(this, $"{Messages.exception_NaoPodeSerNulo} {this.GetType().Name}");

        RelatoriosGeracaoAutomatica = new RelatoriosGeracaoAutomatica();
        DiaGeracaoAutomatica = new DiaGeracaoAutomatica();
        EnviarRelatoriosParaPortalContador = new EnviarRelatoriosParaPortalContador();
        ArquivosFiscaisGeracaoAutomatica = new ArquivosFiscaisGeracaoAutomatica();
        DiaGeracaoArquivosFiscais = new DiaGeracaoArquivosFiscais();
        EnviarArquivosFiscaisParaPortalContador = new EnviarArquivosFiscaisParaPortalContador();
        IntervaloRegeneracaoBalancaMinutos = new IntervaloRegeneracaoBalancaMinutos();
        IntervaloRegeneracaoTerminalConsultaMinutos = new IntervaloRegeneracaoTerminalConsultaMinutos();
        IntervaloRegeneracaoEtiquetasMinutos = new IntervaloRegeneracaoEtiquetasMinutos();
    }

    /// <summary>
    /// Parameters follow the property order: reports, then fiscal files, then the three intervals.
    /// Each setting has its own type, so passing two same-kind settings in swapped order, such as
    /// the two day settings, fails to compile.
    /// </summary>
    public Automacao(RelatoriosGeracaoAutomatica relatoriosGeracaoAutomatica, DiaGeracaoAutomatica diaGeracaoAutomatica, EnviarRelatoriosParaPortalContador enviarRelatoriosParaPortalContador, ArquivosFiscaisGeracaoAutomatica arquivosFiscaisGeracaoAutomatica,
                      DiaGeracaoArquivosFiscais diaGeracaoArquivosFiscais, EnviarArquivosFiscaisParaPortalContador enviarArquivosFiscaisParaPortalContador, IntervaloRegeneracaoBalancaMinutos intervaloRegeneracaoBalancaMinutos,
                      IntervaloRegeneracaoTerminalConsultaMinutos intervaloRegeneracaoTerminalConsultaMinutos, IntervaloRegeneracaoEtiquetasMinutos intervaloRegeneracaoEtiquetasMinutos)
    {
        // All nine checks run before any property is assigned. A null argument is reported with
        // the not-null message followed by its type name; for example, a null second argument
        // gives that message plus DiaGeracaoAutomatica.
        AssertionConcern.AssertArgumentNotNull(relatoriosGeracaoAutomatica, $"{Messages.exception_NaoPodeSerNulo} {typeof(RelatoriosGeracaoAutomatica).Name}");
        AssertionConcern.AssertArgumentNotNull(diaGeracaoAutomatica, $"{Messages.exception_NaoPodeSerNulo} {typeof(DiaGeracaoAutomatica).Name}");
        AssertionConcern.AssertArgumentNotNull(enviarRelatoriosParaPortalContador, $"{Messages.exception_NaoPodeSerNulo} {typeof(EnviarRelatoriosParaPortalContador).Name}");
        AssertionConcern.AssertArgumentNotNull(arquivosFiscaisGeracaoAutomatica, $"{Messages.exception_NaoPodeSerNulo} {typeof(ArquivosFiscaisGeracaoAutomatica).Name}");
        AssertionConcern.AssertArgumentNotNull(diaGeracaoArquivosFiscais, $"{Messages.exception_NaoPodeSerNulo} {typeof(DiaGeracaoArquivosFiscais).Name}");
        AssertionConcern.AssertArgumentNotNull(enviarArquivosFiscaisParaPortalContador, $"{Messages.exception_NaoPodeSerNulo} {typeof(EnviarArquivosFiscaisParaPortalContador).Name}");
        AssertionConcern.AssertArgumentNotNull(intervaloRegeneracaoBalancaMinutos, $"{Messages.exception_NaoPodeSerNulo} {typeof(IntervaloRegeneracaoBalancaMinutos).Name}");
        AssertionConcern.AssertArgumentNotNull(intervaloRegeneracaoTerminalConsultaMinutos, $"{Messages.exception_NaoPodeSerNulo} {typeof(IntervaloRegeneracaoTerminalConsultaMinutos).Name}");
        AssertionConcern.AssertArgumentNotNull(intervaloRegeneracaoEtiquetasMinutos, $"{Messages.exception_NaoPodeSerNulo} {typeof(IntervaloRegeneracaoEtiquetasMinutos).Name}");

        // The given objects are stored by reference, so changes made to them through another
        // reference are also seen through this group.
        RelatoriosGeracaoAutomatica = relatoriosGeracaoAutomatica;
        DiaGeracaoAutomatica = diaGeracaoAutomatica;
        EnviarRelatoriosParaPortalContador = enviarRelatoriosParaPortalContador;
        ArquivosFiscaisGeracaoAutomatica = arquivosFiscaisGeracaoAutomatica;
        DiaGeracaoArquivosFiscais = diaGeracaoArquivosFiscais;
        EnviarArquivosFiscaisParaPortalContador = enviarArquivosFiscaisParaPortalContador;
        IntervaloRegeneracaoBalancaMinutos = intervaloRegeneracaoBalancaMinutos;
        IntervaloRegeneracaoTerminalConsultaMinutos = intervaloRegeneracaoTerminalConsultaMinutos;
        IntervaloRegeneracaoEtiquetasMinutos = intervaloRegeneracaoEtiquetasMinutos;
    }
}
