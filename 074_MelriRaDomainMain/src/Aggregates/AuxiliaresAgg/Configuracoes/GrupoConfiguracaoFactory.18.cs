/*
 * Fills a GrupoConfiguracaoFactory with typed configuration values through chainable setter
 * methods. Each method takes a general Tipo and narrows it with an `as` cast to the one subtype it
 * accepts: Boleano, Inteiro or Selecao. When the cast succeeds, the method wraps the relevant
 * property of that subtype in a dedicated setting object and stores it in a field of the factory.
 * Every method returns the same factory, so calls can be chained in any order. Repeating a call
 * replaces the earlier value for that setting, while a rejected argument leaves it as it was.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Accepts only a Boleano, and passes the Boleano's CodigoSelecionado to the setting
        /// object's constructor. Because the method is virtual, a derived factory can replace this
        /// mapping.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMostrarDiasFuturosGerenciamentoDiario(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo mostrarDiasFuturosGerenciamentoDiario)
        {
            var m = mostrarDiasFuturosGerenciamentoDiario as Boleano;
            // A null argument makes the `as` cast yield null, and so does any other Tipo subtype,
            // such as an Inteiro. The method then returns without touching the field and without
            // raising an error. Every setter below skips such input silently in the same way.
            if (m == null) return this;
            lg0Ixllkm5x = new MostrarDiasFuturosGerenciamentoDiario(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarDiasFuturoGerenciamentoDiario(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo diasFuturoGerenciamentoDiario)
        {
            // Integer settings read ValorInformado rather than CodigoSelecionado, so the argument
            // must be an Inteiro instance.
            var m = diasFuturoGerenciamentoDiario as Inteiro;            
            if (m == null) return this;            
            // Any earlier value of this field is overwritten, so when the same setting is applied
            // twice the last accepted call wins.
            Bk2IxYdVpjg = new DiasFuturoGerenciamentoDiario(m.ValorInformado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarUsarImpresso40ColunasHospedagens(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo usarImpresso40ColunasHospedagens)
        {
            var m = usarImpresso40ColunasHospedagens as Boleano;
            if (m == null) return this;
            // Same flag pattern as above. A Boleano passed here affects only this field and none
            // of the other settings in the factory.
            duCIxOiKNp4 = new UsarImpresso40ColunasHospedagens(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarNumeroViasComprovanteCarteiraDigital(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo numeroViasComprovanteCarteiraDigital)
        {
            var m = numeroViasComprovanteCarteiraDigital as Inteiro;
            if (m == null) return this;
            // The Inteiro's ValorInformado is passed on as is, with no range check in this method.
            c5EIxhNZI4N = new NumeroViasComprovanteCarteiraDigital(m.ValorInformado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarCarregarQuantidadeRegistrosPaineisBuscaMovimentacao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo carregarQuantidadeRegistrosPaineisBuscaMovimentacao)
        {
            var m = carregarQuantidadeRegistrosPaineisBuscaMovimentacao as Boleano;
            if (m == null) return this;
            // The class built here is named differently from the method and its parameter, but it
            // still receives the Boleano's CodigoSelecionado like the other flag setters.
            iZkIxqv9SC2 = new CarregarQuantidadeRegistrosBuscaMovimentacao(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarQuantidadeRegistrosPaineisBuscaMovimentacao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo quantidadeRegistrosPaineisBuscaMovimentacao)
        {
            var m = quantidadeRegistrosPaineisBuscaMovimentacao as Inteiro;
            if (m == null) return this;
            // The stored object's class name also differs from the method name here. It takes the
            // Inteiro's ValorInformado unchanged.
            Ji4Ix1fCUGp = new QuantidadeRegistrosCarregarBuscaMovimentacoes(m.ValorInformado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarCalcularPrecoPorHoraHospedagem(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo calcularPrecoPorHoraHospedagem)
        {
            var m = calcularPrecoPorHoraHospedagem as Boleano;
            if (m == null) return this;
            l0VIxcBkRJh = new CalcularPrecoPorHoraHospedagem(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarUtilizarPrePagoComoDescontoHospedagem(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo utilizarPrePagoComoDescontoHospedagem)
        {
            var m = utilizarPrePagoComoDescontoHospedagem as Boleano;
            if (m == null) return this;
            F64Ixtitovc = new UtilizarPrePagoComoDescontoHospedagem(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarGerarDavOsAutomaticamenteAoEfetuarCheckOut(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo gerarDavOsAutomaticamenteAoEfetuarCheckOut)
        {
            var m = gerarDavOsAutomaticamenteAoEfetuarCheckOut as Boleano;
            if (m == null) return this;
            // Only the stored setting object is created here. Nothing is generated or run at this
            // point; the factory just records the chosen flag.
            PiOIxBHUjll = new GerarDavOsAutomaticamenteAoEfetuarCheckOut(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarVerificarAnimalEdicao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo verificarAnimalEdicao)
        {
            var m = verificarAnimalEdicao as Boleano;
            if (m == null) return this;
            tgjIx2WgqoS = new VerificarAnimalEdicao(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarObjetoPadrao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo objetoPadrao)
        {
            // Selection settings accept only a Selecao and copy two parts of its current choice,
            // SelecioneAtual, into the stored object.
            var m = objetoPadrao as Selecao;
            if (m == null) return this;
            // Valor and Descricao are read from the same SelecioneAtual instance, so the stored
            // value and its description always describe one choice.
            oPBIxPfQ4DG = new ObjetoPadrao(m.SelecioneAtual.Valor, m.SelecioneAtual.Descricao);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarNumeroViasComprovantePbm(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo numeroViasComprovantePbm)
        {
            var m = numeroViasComprovantePbm as Inteiro;
            if (m == null) return this;
            // Same integer pattern as SetarNumeroViasComprovanteCarteiraDigital, but it fills a
            // separate field, so the two via counts are set independently.
            IVMIx3Ddn2G = new NumeroViasComprovantePbm(m.ValorInformado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarObservacaoContratoLocacaoPadrao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo observacaoContratoLocacaoPadrao)
        {
            var m = observacaoContratoLocacaoPadrao as Selecao;
            if (m == null) return this;
            // Follows SetarObjetoPadrao: the current choice's Valor and Descricao are stored
            // together in a new ObservacaoContratoLocacaoPadrao.
            hnMIxiOVm0I = new ObservacaoContratoLocacaoPadrao(m.SelecioneAtual.Valor, m.SelecioneAtual.Descricao);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarMostrarOpcaoImportarTodasPendentes(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo mostrarOpcaoImportarTodasPendentes)
        {
            var m = mostrarOpcaoImportarTodasPendentes as Boleano;
            if (m == null) return this;
            R7eIx891cZy = new MostrarOpcaoImportarTodasPendentes(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarImprimirCodigoItemImpressoAmbienteDeProducao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo imprimirCodigoItemImpressoAmbienteDeProducao)
        {
            var m = imprimirCodigoItemImpressoAmbienteDeProducao as Boleano;
            if (m == null) return this;
            // The two production-environment print flags, this one and the next, are set by
            // separate calls. Setting one leaves the other field unchanged.
            aHlIx4cee2f = new ImprimirCodigoItemImpressoAmbienteDeProducao(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarImprimirDescricaoAmbienteImpressoAmbienteDeProducao(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo imprimirDescricaoAmbienteImpressoAmbienteDeProducao)
        {
            var m = imprimirDescricaoAmbienteImpressoAmbienteDeProducao as Boleano;
            if (m == null) return this;
            pGnIxzubb2o = new ImprimirDescricaoAmbienteImpressoAmbienteDeProducao(m.CodigoSelecionado);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarPermitirPreVendaComClienteConsumidor(MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Tipo permitirPreVendaComClienteConsumidor)
        {
            var m = permitirPreVendaComClienteConsumidor as Boleano;
            if (m == null) return this;
            // Returns the factory itself, as every setter here does, so this call can be followed
            // directly by another setter in the same chain.
            M8vIxv6KJeU = new PermitirPreVendaComClienteConsumidor(m.CodigoSelecionado);
            return this;
        }
    }
}
