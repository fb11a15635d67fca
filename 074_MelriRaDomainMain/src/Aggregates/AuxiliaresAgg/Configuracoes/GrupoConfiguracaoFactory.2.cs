/*
 * Turns loosely typed configuration entries into the factory's strongly typed configuration
 * fields, one setter per setting. Each setter returns the same factory instance, so calls can be
 * chained in any order. Most setters take a generic Tipo, try to cast it to the one subtype the
 * setting expects, and build the value object only when EstaNulo reports the cast result as not
 * null. As a result, a missing or wrongly typed entry leaves the field's previous value unchanged.
 * The two group setters work differently and always assign the cast result.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// The cast result is assigned without a null check. If the argument is null or is a
        /// GrupoConfiguracao that is not Ifood.Ifood, _ifood is overwritten with null rather than
        /// kept.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarConfiguracaoIfood(GrupoConfiguracao configuracaoIfood)
        {
            _ifood = configuracaoIfood as Ifood.Ifood;
            return this;
        }
        /// <summary>
        /// This setter follows the same unconditional rule as SetarConfiguracaoIfood. A null
        /// argument, or a group of any other type, clears _dominio.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarConfiguracaoDominio(GrupoConfiguracao configuracaoDominio)
        {
            _dominio = configuracaoDominio as Dominio.Dominio;
            return this;
        }
        /// <summary>
        /// The `as` cast yields null when the entry is not a Boleano. In that case EstaNulo guards
        /// the construction and the field keeps its earlier value. For example, passing a Texto
        /// here leaves _validarEstoqueAoFaturar as it was, while a Boleano replaces it with a new
        /// ValidarEstoqueAoFaturar built from ObterValorBoleano.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarValidarEstoqueAoFaturar(Tipo validarEstoqueFaturar)
        {
            var boleano = validarEstoqueFaturar as Boleano;
            if (!EstaNulo(boleano))
            {
                _validarEstoqueAoFaturar = new ValidarEstoqueAoFaturar(ObterValorBoleano(boleano));
            }
            return this;
        }
        /// <summary>
        /// A Selecao entry supplies two pieces of data, a value and a description. Both are cast to
        /// string and passed together, so the value object keeps the chosen code alongside its
        /// display text. The same pairing is used by the two CFOP setters below.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarMunicipioCarregamentoPadraomdfe(Tipo municipioCarregamentoPadraoMdfe)
        {
            var selecao = municipioCarregamentoPadraoMdfe as Selecao;
            if (!EstaNulo(selecao))
            {
                _municipioCarregamentoPadraoMdfe = new MunicipioCarregamentoPadraoMdfe((string)ObterValorSelecao(selecao), (string)ObterDescricaoSelecao(selecao));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarCalcularAutomaticamentePesoPrecoMdfe(Tipo calcularPesoPrecoAutomaticoMdfe)
        {
            var boleano = calcularPesoPrecoAutomaticoMdfe as Boleano;
            if (!EstaNulo(boleano))
            {
                _calcularPesoPrecoAutomaticoMdfe = new CalcularPesoPrecoAutomaticoMdfe(ObterValorBoleano(boleano));
            }
            return this;
        }
        /// <summary>
        /// The inside-state and outside-state CFOP defaults are kept in separate fields and set by
        /// separate calls. Setting one has no effect on the other.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoNfeMobileDentroEstado(Tipo cfopPadraoNfeMobileDentroEstado)
        {
            var selecao = cfopPadraoNfeMobileDentroEstado as Selecao;
            if (!EstaNulo(selecao))
            {
                _cfopPadraoNfeMobileDentroEstado = new CfopPadraoNfeMobileDentroEstado((string)ObterValorSelecao(selecao), (string)ObterDescricaoSelecao(selecao));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarCfopPadraoNfeMobileForaEstado(Tipo cfopPadraoNfeMobileForaEstado)
        {
            var selecao = cfopPadraoNfeMobileForaEstado as Selecao;
            if (!EstaNulo(selecao))
            {
                _cfopPadraoNfeMobileForaEstado = new CfopPadraoNfeMobileForaEstado((string)ObterValorSelecao(selecao), (string)ObterDescricaoSelecao(selecao));
            }
            return this;
        }
        /// <summary>
        /// The integer is passed on exactly as ObterValorInteiro returns it. Any range limit on the
        /// number of decimal places would have to come from CasasDecimaisValorUnitario itself,
        /// since this method checks none.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarCasasDecimaisValorUnitario(Tipo casasDecimaisValorUnitario)
        {
            var inteiro = casasDecimaisValorUnitario as Inteiro;
            if (!EstaNulo(inteiro))
            {
                _casasDecimaisValorUnitario = new CasasDecimaisValorUnitario(ObterValorInteiro(inteiro));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarCasasDecimaisQuantidade(Tipo casasDecimaisQuantidade)
        {
            var inteiro = casasDecimaisQuantidade as Inteiro;
            if (!EstaNulo(inteiro))
            {
                _casasDecimaisQuantidade = new CasasDecimaisQuantidade(ObterValorInteiro(inteiro));
            }
            return this;
        }
        /// <summary>
        /// ComboBox entries are read through ObterValorComboBox. The same pattern applies to
        /// TipoAgendamento and TipoCalculoJuro below.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTipoLivroMovimentacaoCombustivel(Tipo tipoLivroMovimentacaoCombustivel)
        {
            var comboBox = tipoLivroMovimentacaoCombustivel as ComboBox;
            if (!EstaNulo(comboBox))
            {
                _tipoLivroMovimentacaoCombustivel = new TipoLivroMovimentacaoCombustivel(ObterValorComboBox(comboBox));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarTipoAgendamento(Tipo tipoAgendamento)
        {
            var comboBox = tipoAgendamento as ComboBox;
            if (!EstaNulo(comboBox))
            {
                _tipoAgendamento = new TipoAgendamento(ObterValorComboBox(comboBox));
            }
            return this;
        }
        /// <summary>
        /// Decimal here cannot be System.Decimal, because C# does not allow `as` with a
        /// non-nullable value type. It therefore resolves to a reference type from the imported
        /// Configuracoes namespaces.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPercentualJuro(Tipo percentualJuro)
        {
            var valorDecimal = percentualJuro as Decimal;
            if (!EstaNulo(valorDecimal))
            {
                _percentualJuro = new PercentualJuro(ObterValorDecimal(valorDecimal));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarPercentualMulta(Tipo percentualMulta)
        {
            var valorDecimal = percentualMulta as Decimal;
            if (!EstaNulo(valorDecimal))
            {
                _percentualMulta = new PercentualMulta(ObterValorDecimal(valorDecimal));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarTipoCalculoJuro(Tipo tipoCalculoJuro)
        {
            var comboBox = tipoCalculoJuro as ComboBox;
            if (!EstaNulo(comboBox))
            {
                _tipoCalculoJuro = new TipoCalculoJuro(ObterValorComboBox(comboBox));
            }
            return this;
        }
        /// <summary>
        /// The grace-period days arrive as an Inteiro and are stored without adjustment. Zero and
        /// negative values are not filtered here.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarDiasCarenciaJuroMulta(Tipo diasCarenciaJuroMulta)
        {
            var inteiro = diasCarenciaJuroMulta as Inteiro;
            if (!EstaNulo(inteiro))
            {
                _diasCarenciaJuroMulta = new DiasCarenciaJuroMulta(ObterValorInteiro(inteiro));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarUsuarioEmail(Tipo usuarioEmail)
        {
            var texto = usuarioEmail as Texto;
            if (!EstaNulo(texto))
            {
                _usuarioEmail = new UsuarioEmail((string)ObterValorTexto(texto));
            }
            return this;
        }
        /// <summary>
        /// This setting expects the Senha subtype rather than Texto. A Texto entry passed here
        /// fails the cast, so _senhaEmail stays unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSenhaEmail(Tipo senhaEmail)
        {
            var senha = senhaEmail as Senha;
            if (!EstaNulo(senha))
            {
                _senhaEmail = new SenhaEmail((string)ObterValorSenha(senha));
            }
            return this;
        }
        /// <summary>
        /// The port is taken from an Inteiro with no range check at this point.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarPortaEmail(Tipo portaEmail)
        {
            var inteiro = portaEmail as Inteiro;
            if (!EstaNulo(inteiro))
            {
                _portaEmail = new PortaEmail(ObterValorInteiro(inteiro));
            }
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarServidorSmtp(Tipo servidorSmtp)
        {
            var texto = servidorSmtp as Texto;
            if (!EstaNulo(texto))
            {
                _servidorSmtp = new ServidorSmtp((string)ObterValorTexto(texto));
            }
            return this;
        }
        /// <summary>
        /// Like the other setters, this returns the factory even when the entry is not a Boleano,
        /// so a chain of calls never breaks on a bad entry.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUsaSsl(Tipo usaSsl)
        {
            var boleano = usaSsl as Boleano;
            if (!EstaNulo(boleano))
            {
                _usaSsl = new UsaSsl(ObterValorBoleano(boleano));
            }
            return this;
        }
    }
}
