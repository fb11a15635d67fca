/*
 * Fluent setters that fill a configuration factory from loosely typed values. Each method takes a
 * Tipo and tests it with an as-cast against the one value kind it accepts: Inteiro, Boleano, Texto
 * or Senha. On a match it wraps the carried Valor in a dedicated value type and stores it in the
 * matching property. Input of any other kind, or null, leaves the property as it was and raises no
 * error. Every setter returns the same factory instance, so calls can be chained in any order, and
 * a later matching call for the same setting replaces the earlier one.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        #region Métodos

        /// <summary>
        /// NoInlining stops the JIT from inlining the setter, so it keeps its own stack frame.
        /// Because it is virtual, a subclass can override how this setting is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarQuantidadeItensNotaAjusteMercadoria(Tipo quantidadeItensNotaAjusteMercadoria)
        {
            // The as-cast yields null both for a null argument and for any Tipo that is not an
            // Inteiro or derived from one, so a Texto passed here is ignored rather than
            // converted.
            var inteiro = quantidadeItensNotaAjusteMercadoria as Inteiro;
            if (inteiro != null)
                QuantidadeItensNotaAjusteMercadoria = new QuantidadeItensNotaAjusteMercadoria(inteiro.Valor);

            // Returning this lets the caller continue the chain whether or not the value was
            // accepted, so the return value cannot show that an argument was rejected.
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirItensVendidosFechamentoTurno(Tipo imprimirItensVendidosFechamentoTurno)
        {
            // Flags follow the same pattern: only a Boleano is accepted, and its Valor is passed
            // unchanged to the ImprimirItensVendidosFechamentoTurno constructor.
            var boleano = imprimirItensVendidosFechamentoTurno as Boleano;
            if (boleano != null)
                ImprimirItensVendidosFechamentoTurno = new ImprimirItensVendidosFechamentoTurno(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizarDataEntradaSaidaDoXml(Tipo utilizarDataEntradaSaidaDoXml)
        {
            var boleano = utilizarDataEntradaSaidaDoXml as Boleano;
            if (boleano != null)
                UtilizarDataEntradaSaidaDoXml = new UtilizarDataEntradaSaidaDoXml(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmailEmpresaZenrizoContabil(Tipo emailEmpresaZenrizoContabil)
        {
            // Text settings accept a Texto, and its Valor is cast to string before it is wrapped
            // in the setting's own type.
            var texto = emailEmpresaZenrizoContabil as Texto;
            if (texto != null)
                EmailEmpresaZenrizoContabil = new EmailEmpresaZenrizoContabil((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarEmailContadorZenrizoContabil(Tipo emailContadorZenrizoContabil)
        {
            var texto = emailContadorZenrizoContabil as Texto;
            if (texto != null)
                EmailContadorZenrizoContabil = new EmailContadorZenrizoContabil((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirEtiquetaVolumeEmPapelContinuo(Tipo imprimirEtiquetaVolumeEmPapelContinuo)
        {
            var boleano = imprimirEtiquetaVolumeEmPapelContinuo as Boleano;
            if (boleano != null)
                ImprimirEtiquetaVolumeEmPapelContinuo = new ImprimirEtiquetaVolumeEmPapelContinuo(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUsarImpresso40ColunasControleEntrega(Tipo usarImpresso40ColunasControleEntrega)
        {
            var boleano = usarImpresso40ColunasControleEntrega as Boleano;
            if (boleano != null)
                UsarImpresso40ColunasControleEntrega = new UsarImpresso40ColunasControleEntrega(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirViaEstabelecimentoCarneVendaPrazo(Tipo imprimirViaEstabelecimentoCarneVendaPrazo)
        {
            var boleano = imprimirViaEstabelecimentoCarneVendaPrazo as Boleano;
            if (boleano != null)
                ImprimirViaEstabelecimentoCarneVendaPrazo = new ImprimirViaEstabelecimentoCarneVendaPrazo(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImprimirEtiquetaObjetoEmPapelContinuo(Tipo imprimirEtiquetaObjetoEmPapelContinuo)
        {
            var boleano = imprimirEtiquetaObjetoEmPapelContinuo as Boleano;
            if (boleano != null)
                ImprimirEtiquetaObjetoEmPapelContinuo = new ImprimirEtiquetaObjetoEmPapelContinuo(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCriarAgendamentoParaPrevisaoEntregaDavOs(Tipo criarAgendamentoParaPrevisaoEntregaDavOs)
        {
            // Flags are stored as given, so a Boleano whose Valor is false is still a match and
            // overwrites a true stored by an earlier call.
            var boleano = criarAgendamentoParaPrevisaoEntregaDavOs as Boleano;
            if (boleano != null)
                CriarAgendamentoParaPrevisaoEntregaDavOs = new CriarAgendamentoParaPrevisaoEntregaDavOs(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNumeroViasDelivery(Tipo numeroViasDelivery)
        {
            // For example, passing an Inteiro whose Valor is 2 sets NumeroViasDelivery to new
            // NumeroViasDelivery(2), while passing a Boleano leaves any earlier number in place.
            var inteiro = numeroViasDelivery as Inteiro;
            if (inteiro != null)
                NumeroViasDelivery = new NumeroViasDelivery(inteiro.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarPermitirSincronizacaoDeDadosScanntech(Tipo permitirSincronizacaoDeDadosScanntech)
        {
            var boleano = permitirSincronizacaoDeDadosScanntech as Boleano;
            if (boleano != null)
                PermitirSincronizacaoDeDadosScanntech = new PermitirSincronizacaoDeDadosScanntech(boleano.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUsuarioScanntech(Tipo usuarioScanntech)
        {
            var texto = usuarioScanntech as Texto;
            if (texto != null)
                UsuarioScanntech = new UsuarioScanntech((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarSenhaScanntech(Tipo senhaScanntech)
        {
            // Unlike the neighbouring text settings, this one accepts a Senha rather than a Texto,
            // so a plain Texto argument fails the cast and the stored value is not changed.
            var senha = senhaScanntech as Senha;
            if (senha != null)
                SenhaScanntech = new SenhaScanntech((string)senha.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarCodigoEmpresaScanntech(Tipo codigoEmpresaScanntech)
        {
            var texto = codigoEmpresaScanntech as Texto;
            if (texto != null)
                CodigoEmpresaScanntech = new CodigoEmpresaScanntech((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNumeroLojaScanntech(Tipo numeroLojaScanntech)
        {
            var texto = numeroLojaScanntech as Texto;
            if (texto != null)
                NumeroLojaScanntech = new NumeroLojaScanntech((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUrl1(Tipo url1)
        {
            // Url1 and Url2 are filled by identical text setters, and each writes only its own
            // property, so setting one never touches the other.
            var texto = url1 as Texto;
            if (texto != null)
                Url1 = new Url1((string)texto.Valor);

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUrl2(Tipo url2)
        {
            var texto = url2 as Texto;
            if (texto != null)
                Url2 = new Url2((string)texto.Valor);

            return this;
        }
        #endregion
    }
}
