/*
 * Fluent setters that turn generic Tipo configuration values into the typed output settings held
 * by the factory. Each setter checks the runtime kind of its argument with an as cast: Selecao for
 * the sequence and e-mail model settings, and Boleano for the print and delivery flags. On a
 * match, the setter stores a freshly built setting object in the matching field. A null or
 * mismatched argument leaves that field as it was. Every setter returns the same factory instance,
 * so calls can be chained in any order, and a later call for the same setting replaces the earlier
 * one.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
  using System.Collections.Concurrent;
  using System.Runtime.CompilerServices;
  using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
  using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
  using MelriRa.Infrastructure.Crosscutting;
  using MelriRa.Infrastructure.Crosscutting.NetFramework.Generics;
  using Selecao = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao;

  public partial class GrupoConfiguracaoFactory
  {
    #region Saidas

    /// <summary>
    /// NoInlining stops the JIT from folding this method into its callers, so it stays a separate
    /// frame; every setter in this group carries the same attribute, and virtual lets a subclass
    /// override each one.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoCTe(Tipo sequenciaMovimentacaoCTe)
    {
      // The as cast yields null both when the argument is null and when it is some other Tipo,
      // such as a Boleano, so both cases reach the early return below.
      var valor = sequenciaMovimentacaoCTe as Selecao;

      if (valor == null)
      {
        // Returning without assigning keeps whatever sequence setting was stored before, or the
        // field's initial value if none was.
        return this;
      }

      // Both the Valor and the Selecionado flag of the Selecao are passed into the new setting;
      // the factory keeps that setting object, not the Tipo it was given.
      this.sequenciaMovimentacaoCTe = new SequenciaMovimentacaoCTe(valor.Valor, valor.Selecionado);
      // Returning this lets a caller chain the next Setar call directly.
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarSequenciaMovimentacaoMDFe(Tipo sequenciaMovimentacaoMDFe)
    {
      // Same pattern as the CTe sequence above, but for the MDFe sequence field; the two fields
      // are independent.
      var valor = sequenciaMovimentacaoMDFe as Selecao;

      if (valor == null)
      {
        return this;
      }
      
      this.sequenciaMovimentacaoMDFe = new SequenciaMovimentacaoMDFe(valor.Valor, valor.Selecionado);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirDetalheDaVendaNfce(Tipo imprimirDetalheDaVendaNfce)
    {
      // Flag settings read only SelecionadoBoleano, so passing a Selecao here fails the cast and
      // is ignored just like null.
      var valor = imprimirDetalheDaVendaNfce as Boleano;

      if (valor == null)
      {
        return this;
      }

      // A Boleano whose SelecionadoBoleano is true yields a setting built with true; false takes
      // the same path and is stored as well, so false is a real value, not a skip.
      this.imprimirDetalheDaVendaNfce = new ImprimirDetalheDaVendaNfce(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirDanfeNfceEmFolhaA4(Tipo imprimirDanfeNfceEmFolhaA4)
    {
      var valor = imprimirDanfeNfceEmFolhaA4 as Boleano;

      if (valor == null)
      {
        return this;
      }

      // Only this field changes; other DANFE NFC-e flags such as the summarized variants keep
      // their own separate values.
      this.imprimirDanfeNfceEmFolhaA4 = new ImprimirDanfeNfceEmFolhaA4(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirPedidoNoAmbienteDeProducao(Tipo imprimirPedidoNoAmbienteDeProducao)
    {
      var valor = imprimirPedidoNoAmbienteDeProducao as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.imprimirPedidoNoAmbienteDeProducao = new ImprimirPedidoNoAmbienteDeProducao(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarSolicitarImpressao(Tipo solicitarImpressao)
    {
      var valor = solicitarImpressao as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.solicitarImpressao = new SolicitarImpressao(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarSolicitarImpressaoTicketTroca(Tipo solicitarImpressaoTicketTroca)
    {
      var valor = solicitarImpressaoTicketTroca as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.solicitarImpressaoTicketTroca = new SolicitarImpressaoTicketTroca(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirValorCreditoTicketTroca(Tipo imprimirValorCreditoTicketTroca)
    {
      var valor = imprimirValorCreditoTicketTroca as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.imprimirValorCreditoTicketTroca = new ImprimirValorCreditoTicketTroca(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirViaUnicaDanfeNfceContingencia(Tipo imprimirViaUnicaDanfeNfceContingencia)
    {
      var valor = imprimirViaUnicaDanfeNfceContingencia as Boleano;

      if (valor == null)
      {
        return this;
      }

      // A valid Boleano always overwrites the stored contingency flag, even when it carries the
      // same value as before.
      this.imprimirViaUnicaDanfeNfceContingencia = new ImprimirViaUnicaDanfeNfceContingencia(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirDanfeNfceResumido(Tipo imprimirDanfeNfceResumido)
    {
      var valor = imprimirDanfeNfceResumido as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.imprimirDanfeNfceResumido = new ImprimirDanfeNfceResumido(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirItemResumidoDanfeNfce(Tipo imprimirItemResumidoDanfeNfce)
    {
      var valor = imprimirItemResumidoDanfeNfce as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.imprimirItemResumidoDanfeNfce = new ImprimirItemResumidoDanfeNfce(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirItemResumidoDanfeNfe(Tipo imprimirItemResumidoDanfeNfe)
    {
      var valor = imprimirItemResumidoDanfeNfe as Boleano;

      if (valor == null)
      {
        return this;
      }

      // The NF-e item flag is kept apart from the NFC-e item flag above, so setting one does not
      // touch the other.
      this.imprimirItemResumidoDanfeNfe = new ImprimirItemResumidoDanfeNfe(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarExibirAssinaturaDataRecebimentoTodasPaginas(Tipo exibirAssinaturaDataRecebimentoTodasPaginas)
    {
      var valor = exibirAssinaturaDataRecebimentoTodasPaginas as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.exibirAssinaturaDataRecebimentoTodasPaginas = new ExibirAssinaturaDataRecebimentoTodasPaginas(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarImprimirDadosDoEncerranteItemDanfeNfce(Tipo imprimirDadosDoEncerranteItemDanfeNfce)
    {
      var valor = imprimirDadosDoEncerranteItemDanfeNfce as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.imprimirDadosDoEncerranteItemDanfeNfce = new ImprimirDadosDoEncerranteItemDanfeNfce(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarUsarImpresso40ColunasDelivery(Tipo usarImpresso40ColunasDelivery)
    {
      var valor = usarImpresso40ColunasDelivery as Boleano;

      if (valor == null)
      {
        return this;
      }

      // Each call builds a new setting object instead of changing the stored one; the field simply
      // points at the newest.
      this.usarImpresso40ColunasDelivery = new UsarImpresso40ColunasDelivery(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarSolicitarReplicacaoUltimoDelivey(Tipo solicitarReplicacaoUltimoDelivey)
    {
      var valor = solicitarReplicacaoUltimoDelivey as Boleano;

      if (valor == null)
      {
        return this;
      }

      // Nothing here checks the value itself; any Boleano is accepted as it comes.
      this.solicitarReplicacaoUltimoDelivey = new SolicitarReplicacaoUltimoDelivey(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarUsarImpresso40ColunasComprovanteEntrega(Tipo usarImpresso40ColunasComprovanteEntrega)
    {
      var valor = usarImpresso40ColunasComprovanteEntrega as Boleano;

      if (valor == null)
      {
        return this;
      }

      this.usarImpresso40ColunasComprovanteEntrega = new UsarImpresso40ColunasComprovanteEntrega(valor.SelecionadoBoleano);
      return this;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public virtual GrupoConfiguracaoFactory SetarModeloEmailDav(Tipo modeloEmailDav)
    {
      // The e-mail model is a Selecao like the two sequence settings, so a Boleano passed here is
      // dropped.
      var valor = modeloEmailDav as Selecao;

      if (valor == null)
      {
        return this;
      }

      // Valor and Selecionado pass straight into the new setting, as in the sequence setters, and
      // the fluent return ends the chain of output setters.
      this.modeloEmailDav = new ModeloEmailDav(valor.Valor, valor.Selecionado);
      return this;
    }
    #endregion
  }
}
