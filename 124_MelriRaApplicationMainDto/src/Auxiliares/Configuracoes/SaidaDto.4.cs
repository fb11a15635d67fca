/*
 * Holds a block of settings values on SaidaDto, each exposed as a property that wraps one private
 * backing field and refuses null in both directions. Each getter returns its field through a
 * null-coalescing throw, so a read while the field holds null raises InvalidOperationException
 * instead of handing null to the caller. Each setter checks its argument before writing and raises
 * ArgumentNullException, so a rejected assignment leaves the previous value in place. No accessor
 * here reads or writes any field but its own, so the properties can be assigned in any order, but
 * each field must hold a non-null value before its property is read.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// Exposes a TextoDto stored in gxi. The getter and setter messages both carry the full
        /// property signature, so a failure can be traced to this exact property from the exception
        /// text alone.
        /// </summary>
        public TextoDto MensagemRodapeOrcamento
        {
            // The `?? throw` form gives the getter exactly two outcomes: the stored reference or
            // an exception. Callers therefore never need their own null check on the result, but
            // they must be ready for InvalidOperationException whenever gxi still holds null.
            get => gxi ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeOrcamento()' is null.");
            set
            {
                // The check runs before the write. For example, if a TextoDto was stored earlier
                // and null is then assigned, the setter throws and gxi keeps that earlier
                // TextoDto.
                if (value == null)
                {
                    // The parameter name given is "value", the setter's implicit parameter.
                    // Handlers that inspect ParamName see "value" rather than the property name,
                    // so the property is identified only through the message text.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeOrcamento()' to null.");
                }
                gxi = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gxj, guarded the same way. A null assignment throws
        /// ArgumentNullException, and a read while gxj is null throws InvalidOperationException.
        /// </summary>
        public BoleanoDto MontarComposicaoAutomaticamente
        {
            // Any code that copies this property into another object reads through this getter.
            // That includes code that fills a SaidaDto by walking its properties, so such a copy
            // fails here if gxj was never given a value.
            get => gxj ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MontarComposicaoAutomaticamente()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MontarComposicaoAutomaticamente()' to null.");
                }
                gxj = value;
            }
        }
        /// <summary>
        /// Exposes a SelecaoDto stored in gxk. Its name pairs it with
        /// NaturezaOperacaoPadraoCteOperacaoInterna, but neither accessor touches the other's
        /// field. Setting one never fills or clears the other.
        /// </summary>
        public SelecaoDto CfopPadraoCteOperacaoInterna
        {
            get => gxk ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoCteOperacaoInterna()' is null.");
            set
            {
                // Assigning null is rejected here even when the caller means to leave the
                // selection blank. A blank state has to be carried inside the SelecaoDto instance
                // itself, because the property cannot hold null.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoCteOperacaoInterna()' to null.");
                }
                gxk = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxl. It is checked on its own, so a SaidaDto can hold this
        /// text while CfopPadraoCteOperacaoInterna is still unset; reading the latter would then
        /// throw.
        /// </summary>
        public TextoDto NaturezaOperacaoPadraoCteOperacaoInterna
        {
            get => gxl ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadraoCteOperacaoInterna()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadraoCteOperacaoInterna()' to null.");
                }
                gxl = value;
            }
        }
        /// <summary>
        /// Exposes a SelecaoDto stored in gxm. It is the interstate counterpart by name to gxk,
        /// with the same rules: a non-null SelecaoDto is required on write, and a null field makes
        /// a read throw.
        /// </summary>
        public SelecaoDto CfopPadraoCteOperacaoInterestadual
        {
            get => gxm ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoCteOperacaoInterestadual()' is null.");
            set
            {
                if (value == null)
                {
                    // The message names the declaring type, the property type and the property.
                    // For example, a null assigned here produces text mentioning SelecaoDto and
                    // CfopPadraoCteOperacaoInterestadual, which tells it apart from the internal
                    // variant at gxk.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoCteOperacaoInterestadual()' to null.");
                }
                gxm = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxn. Together with gxm, gxk and gxl, it forms four
        /// separately guarded values, and each of them has to be assigned before its own read.
        /// </summary>
        public TextoDto NaturezaOperacaoPadraoCteOperacaoInterestadual
        {
            get => gxn ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadraoCteOperacaoInterestadual()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadraoCteOperacaoInterestadual()' to null.");
                }
                gxn = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxo. It sits beside the two CT-e specific natureza
        /// properties but shares no storage with them, so assigning this one leaves gxl and gxn
        /// unchanged.
        /// </summary>
        public TextoDto NaturezaOperacaoPadrao
        {
            get => gxo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NaturezaOperacaoPadrao()' to null.");
                }
                gxo = value;
            }
        }
        /// <summary>
        /// Exposes the only ComboBoxDto in this block, stored in gxp. The guard pattern matches the
        /// other properties: non-null on write, and an exception on read while gxp is null.
        /// </summary>
        public ComboBoxDto ModalidadeFretePadrao
        {
            get => gxp ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModalidadeFretePadrao()' is null.");
            set
            {
                if (value == null)
                {
                    // Because this setter throws, any assignment sequence that sets several
                    // properties stops at the first null. Properties assigned before that point
                    // keep their new values, and the ones after it are not reached.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModalidadeFretePadrao()' to null.");
                }
                gxp = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxq. A caller that needs an "empty account" must store a
        /// TextoDto instance representing it, since a null reference can never pass this setter.
        /// </summary>
        public TextoDto ContaPadrao
        {
            get => gxq ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ContaPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ContaPadrao()' to null.");
                }
                gxq = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxr, kept separate from ContaPadrao in gxq. Writing one
        /// does not copy into or validate the other.
        /// </summary>
        public TextoDto ContaPadraoCte
        {
            get => gxr ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ContaPadraoCte()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ContaPadraoCte()' to null.");
                }
                gxr = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxs. The same two-exception contract applies:
        /// ArgumentNullException on a null write, and InvalidOperationException on a read while gxs
        /// is null.
        /// </summary>
        public TextoDto EspeciePagamentoPadrao
        {
            get => gxs ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EspeciePagamentoPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EspeciePagamentoPadrao()' to null.");
                }
                gxs = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gxt, the CT-e named sibling of gxs. Each of the two fields
        /// is guarded only by its own accessor pair.
        /// </summary>
        public TextoDto EspeciePagamentoPadraoCte
        {
            get => gxt ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EspeciePagamentoPadraoCte()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EspeciePagamentoPadraoCte()' to null.");
                }
                gxt = value;
            }
        }
        /// <summary>
        /// Exposes a SelecaoDto stored in gxu. The getter hands back the stored reference itself,
        /// so changes a caller makes to the returned SelecaoDto are seen by every later read of
        /// this property.
        /// </summary>
        public SelecaoDto TransportadoraPadrao
        {
            get => gxu ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransportadoraPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransportadoraPadrao()' to null.");
                }
                gxu = value;
            }
        }
        /// <summary>
        /// Exposes an InteiroDto stored in gxv. Only the reference is checked here; no range or
        /// sign rule is applied to whatever number the InteiroDto holds, so any count it carries is
        /// accepted.
        /// </summary>
        public InteiroDto NumeroViasPreVenda
        {
            get => gxv ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasPreVenda()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasPreVenda()' to null.");
                }
                gxv = value;
            }
        }
        /// <summary>
        /// Exposes an InteiroDto stored in gxw. It is checked independently of NumeroViasPreVenda:
        /// the two counts can differ, and either one can be unset while the other is set.
        /// </summary>
        public InteiroDto NumeroViasRegistroVenda
        {
            get => gxw ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasRegistroVenda()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasRegistroVenda()' to null.");
                }
                gxw = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gxx. The setter guards the reference, not the flag inside
        /// it, so a BoleanoDto carrying a false value passes the check just like one carrying true.
        /// </summary>
        public BoleanoDto AdicionarTotaisPisCofinsObservacaoNFe
        {
            get => gxx ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AdicionarTotaisPisCofinsObservacaoNFe()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AdicionarTotaisPisCofinsObservacaoNFe()' to null.");
                }
                gxx = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gxy. It follows the same rule, with a read before a
        /// non-null assignment throwing InvalidOperationException rather than defaulting to false.
        /// </summary>
        public BoleanoDto ImprimirPedidoNoAmbienteDeProducao
        {
            get => gxy ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirPedidoNoAmbienteDeProducao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirPedidoNoAmbienteDeProducao()' to null.");
                }
                gxy = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gxz. It is one of three similarly named
        /// start-with-consumer flags, and each is stored and guarded on its own.
        /// </summary>
        public BoleanoDto IniciarDavComClienteConsumidor
        {
            get => gxz ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarDavComClienteConsumidor()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarDavComClienteConsumidor()' to null.");
                }
                gxz = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gya, the DAV-OS variant beside gxz and gyb. Assigning
        /// this flag does not change either of the others.
        /// </summary>
        public BoleanoDto IniciarDavOsComClienteConsumidor
        {
            get => gya ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarDavOsComClienteConsumidor()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarDavOsComClienteConsumidor()' to null.");
                }
                gya = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyb, the third of the start-with-consumer group. Like the
        /// others, it must be assigned a non-null BoleanoDto before it can be read.
        /// </summary>
        public BoleanoDto IniciarOrcamentoComClienteConsumidor
        {
            get => gyb ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarOrcamentoComClienteConsumidor()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::IniciarOrcamentoComClienteConsumidor()' to null.");
                }
                gyb = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyc. The getter never substitutes a default, so an unset
        /// gyc surfaces as an exception at the point of reading instead of a silent false.
        /// </summary>
        public BoleanoDto UtilizarPainelMenuRapidoComoPadrao
        {
            get => gyc ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarPainelMenuRapidoComoPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarPainelMenuRapidoComoPadrao()' to null.");
                }
                gyc = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyd. The 40-column naming is echoed by
        /// ImprimirItemResumidoEm40Colunas, but the two flags do not share a field.
        /// </summary>
        public BoleanoDto ImprimirNotaPromissoria40Colunas
        {
            get => gyd ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirNotaPromissoria40Colunas()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirNotaPromissoria40Colunas()' to null.");
                }
                gyd = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gye. It is separate from gyd, so one 40-column option can
        /// be on while the other is off, or left unset.
        /// </summary>
        public BoleanoDto ImprimirItemResumidoEm40Colunas
        {
            get => gye ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirItemResumidoEm40Colunas()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirItemResumidoEm40Colunas()' to null.");
                }
                gye = value;
            }
        }
        /// <summary>
        /// Exposes a SelecaoDto stored in gyf. As with the other SelecaoDto properties, the setter
        /// accepts any non-null instance; which option it holds is not checked here.
        /// </summary>
        public SelecaoDto SequenciaDeliveryRestaurante
        {
            get => gyf ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaDeliveryRestaurante()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaDeliveryRestaurante()' to null.");
                }
                gyf = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gyg. An empty footer has to be expressed through the
        /// TextoDto's own contents, because null is refused on write and causes a throw on read.
        /// </summary>
        public TextoDto MensagemRodapeTicketTroca
        {
            get => gyg ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeTicketTroca()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeTicketTroca()' to null.");
                }
                gyg = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyh. It uses the same guard, with the exception message
        /// naming ExibirImagemProduto so a failure can be told apart from the other flags.
        /// </summary>
        public BoleanoDto ExibirImagemProduto
        {
            get => gyh ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExibirImagemProduto()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExibirImagemProduto()' to null.");
                }
                gyh = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyi. Only the reference is guarded; any value the
        /// BoleanoDto carries is stored as given.
        /// </summary>
        public BoleanoDto DescontarValorIcmsDesonerado
        {
            get => gyi ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::DescontarValorIcmsDesonerado()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::DescontarValorIcmsDesonerado()' to null.");
                }
                gyi = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyj. Its name pairs it with TrocoEstipuladoAlertar, but
        /// these accessors do not require gyk to be set when this flag is set, or the other way
        /// round.
        /// </summary>
        public BoleanoDto AlertarUsuarioTrocoAcimaEstipulado
        {
            get => gyj ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AlertarUsuarioTrocoAcimaEstipulado()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AlertarUsuarioTrocoAcimaEstipulado()' to null.");
                }
                gyj = value;
            }
        }
        /// <summary>
        /// Exposes the only DecimalDto in this block, stored in gyk. No bound is enforced on the
        /// amount it carries. For example, a DecimalDto holding zero or a negative figure is
        /// accepted exactly like a positive one, as long as the reference is non-null.
        /// </summary>
        public DecimalDto TrocoEstipuladoAlertar
        {
            get => gyk ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TrocoEstipuladoAlertar()' is null.");
            set
            {
                // A null here is rejected even if the related alert flag is meant to be off. The
                // threshold property always needs a DecimalDto instance before it is read.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TrocoEstipuladoAlertar()' to null.");
                }
                gyk = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyl. The setter rejects null before writing, so gyl never
        /// goes from a value back to null through this property.
        /// </summary>
        public BoleanoDto UtilizarPainelPedidos
        {
            get => gyl ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarPainelPedidos()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::UtilizarPainelPedidos()' to null.");
                }
                gyl = value;
            }
        }
        /// <summary>
        /// Exposes a TextoDto stored in gym. It is one of the three footer-message texts in this
        /// block, alongside gxi and gyg, and each one is stored and guarded on its own.
        /// </summary>
        public TextoDto MensagemRodapeConferenciaMesaConta
        {
            get => gym ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeConferenciaMesaConta()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeConferenciaMesaConta()' to null.");
                }
                gym = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyn. A failed null assignment leaves the earlier flag
        /// object in place, so callers catching the exception can continue with the old setting.
        /// </summary>
        public BoleanoDto AbrirPreVendaAutomaticamenteAoInformarCodigoBarras
        {
            get => gyn ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AbrirPreVendaAutomaticamenteAoInformarCodigoBarras()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AbrirPreVendaAutomaticamenteAoInformarCodigoBarras()' to null.");
                }
                gyn = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyo. It is independent of
        /// ExigirConferenciaPagamentoNotaManual, so assigning it does not require or change gyp.
        /// </summary>
        public BoleanoDto AbrirNotaManualAutomaticamenteAoLancarItem
        {
            get => gyo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AbrirNotaManualAutomaticamenteAoLancarItem()' is null.");
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AbrirNotaManualAutomaticamenteAoLancarItem()' to null.");
                }
                gyo = value;
            }
        }
        /// <summary>
        /// Exposes a BoleanoDto stored in gyp, the last guarded property in this block. Like every
        /// property above it, it throws InvalidOperationException on read while gyp is null and
        /// ArgumentNullException on a null write.
        /// </summary>
        public BoleanoDto ExigirConferenciaPagamentoNotaManual
        {
            get => gyp ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExigirConferenciaPagamentoNotaManual()' is null.");
            set
            {
                if (value == null)
                {
                    // The message repeats the property signature in full, matching the getter's
                    // text. Both failure directions for gyp therefore point to
                    // ExigirConferenciaPagamentoNotaManual by name.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ExigirConferenciaPagamentoNotaManual()' to null.");
                }
                gyp = value;
            }
        }
    }
}
