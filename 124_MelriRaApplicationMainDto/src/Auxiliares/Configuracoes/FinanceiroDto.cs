/*
 * Holds a set of financial configuration values, each wrapped in its own DTO type (DecimalDto,
 * InteiroDto, ComboBoxDto, SelecaoDto or BoleanoDto), and guards each of them against null on both
 * read and write. Every property is paired with a private field declared at the bottom of the
 * class. That field starts as an instance of the matching ...Null type, the setter refuses null
 * before it stores anything, and the getter throws if it ever finds the field null. No property
 * depends on another and no call order is required: a new instance can be read at once and returns
 * the default objects until setters replace them.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    /// <summary>
    /// Declares no constructor and no methods beyond property accessors, so its whole state is the
    /// 36 private fields. The default objects come from field initializers, so they are in place
    /// before any constructor or object initializer runs. That is why reading any property on a
    /// freshly created instance does not throw.
    /// </summary>
    public class FinanceiroDto
    {
        /// <summary>
        /// Backed by _percentualJuro. The getter returns the stored reference itself, so two reads
        /// without a set in between give the same object. It also shares the guard pattern used by
        /// every other property below.
        /// </summary>
        public DecimalDto PercentualJuro
        {
            get
            {
                // The throw expression fires only when the field is null. The initializer sets the
                // field and the setter never stores null, so reaching this throw means the field
                // was written by some route other than this class's own code. The message names
                // the property and its type, so a log shows which of the 36 failed.
                return _percentualJuro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PercentualJuro()' is null.");
            }

            // Apart from the field initializer, this setter is the only assignment to
            // _percentualJuro in the class.
            set
            {
                // The check runs before the assignment, so a rejected null leaves the earlier
                // value untouched. For example, after PercentualJuro = a and then PercentualJuro =
                // null, the ArgumentNullException propagates, its ParamName is "value", and
                // PercentualJuro still returns a.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PercentualJuro()' to null.");
                }
                // Only a non-null DecimalDto reaches this line, which keeps the invariant the
                // getter relies on.
                _percentualJuro = value;
            }
        }

        /// <summary>
        /// Same contract as PercentualJuro but with its own field. Setting one of the two
        /// DecimalDto properties never changes the other, and this class does not relate their
        /// values.
        /// </summary>
        public DecimalDto PercentualMulta
        {
            get
            {
                return _percentualMulta ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PercentualMulta()' is null.");
            }

            set
            {
                if (value == null)
                {
                    // A null here is rejected before the assignment, so the previous
                    // PercentualMulta, or the DecimalDtoNull default, stays in place.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PercentualMulta()' to null.");
                }
                _percentualMulta = value;
            }
        }

        /// <summary>
        /// First of the two InteiroDto properties. The setter applies no check beyond null, so any
        /// non-null InteiroDto is stored as given and range rules, if any, live outside this class.
        /// </summary>
        public InteiroDto DiasCarenciaJuroMulta
        {
            get
            {
                return _diasCarenciaJuroMulta ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::DiasCarenciaJuroMulta()' is null.");
            }

            set
            {
                if (value == null)
                {
                    // The exception leaves _diasCarenciaJuroMulta as it was, so a failed set never
                    // resets this property to its default.
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::DiasCarenciaJuroMulta()' to null.");
                }
                _diasCarenciaJuroMulta = value;
            }
        }

        /// <summary>
        /// The only ComboBoxDto property in the class. Its default is a ComboBoxDtoNull created for
        /// this field alone.
        /// </summary>
        public ComboBoxDto TipoCalculoJuro
        {
            get
            {
                // Returns the stored ComboBoxDto or throws. Callers never receive null from this
                // getter.
                return _tipoCalculoJuro ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::TipoCalculoJuro()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ComboBoxDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::TipoCalculoJuro()' to null.");
                }
                _tipoCalculoJuro = value;
            }
        }

        /// <summary>
        /// First of 18 SelecaoDto properties. It reads and writes only _modeloEmailRecibo, so it is
        /// independent of the boleto, cobrança and mensagem selections further down.
        /// </summary>
        public SelecaoDto ModeloEmailRecibo
        {
            get
            {
                return _modeloEmailRecibo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailRecibo()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailRecibo()' to null.");
                }
                _modeloEmailRecibo = value;
            }
        }

        /// <summary>
        /// Holds a SelecaoDto separate from ModeloEmailRecibo. Assigning the same object to both
        /// makes them share it, but their defaults are distinct instances.
        /// </summary>
        public SelecaoDto ModeloEmailBoleto
        {
            get
            {
                return _modeloEmailBoleto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailBoleto()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailBoleto()' to null.");
                }
                _modeloEmailBoleto = value;
            }
        }

        /// <summary>
        /// Pairs by name with CentroCustoEntradaPadrao. The two are set one at a time and nothing
        /// here requires them to agree.
        /// </summary>
        public SelecaoDto PlanoContaEntradaPadrao
        {
            get
            {
                return _planoContaEntradaPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaEntradaPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaEntradaPadrao()' to null.");
                }
                _planoContaEntradaPadrao = value;
            }
        }

        /// <summary>
        /// Same null guard as the others. A caller that sets PlanoContaEntradaPadrao but not this
        /// property still reads the SelecaoDtoNull default here, not null.
        /// </summary>
        public SelecaoDto CentroCustoEntradaPadrao
        {
            get
            {
                return _centroCustoEntradaPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoEntradaPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoEntradaPadrao()' to null.");
                }
                _centroCustoEntradaPadrao = value;
            }
        }

        /// <summary>
        /// Counterpart of PlanoContaEntradaPadrao. It has its own field, so setting one never
        /// changes the other.
        /// </summary>
        public SelecaoDto PlanoContaSaidaPadrao
        {
            get
            {
                return _planoContaSaidaPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaSaidaPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaSaidaPadrao()' to null.");
                }
                _planoContaSaidaPadrao = value;
            }
        }

        /// <summary>
        /// Reads and writes only _centroCustoSaidaPadrao. A null assignment throws before anything
        /// is stored.
        /// </summary>
        public SelecaoDto CentroCustoSaidaPadrao
        {
            get
            {
                return _centroCustoSaidaPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoSaidaPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoSaidaPadrao()' to null.");
                }
                _centroCustoSaidaPadrao = value;
            }
        }

        /// <summary>
        /// One of two cobrança email selections. This class keeps them in separate fields with no
        /// link between them.
        /// </summary>
        public SelecaoDto ModeloEmailCobrancaInadimplente
        {
            get
            {
                return _modeloEmailCobrancaInadimplente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailCobrancaInadimplente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailCobrancaInadimplente()' to null.");
                }
                _modeloEmailCobrancaInadimplente = value;
            }
        }

        /// <summary>
        /// Same guard pattern as ModeloEmailCobrancaInadimplente. A new instance reads the
        /// SelecaoDtoNull default until a non-null SelecaoDto is set.
        /// </summary>
        public SelecaoDto ModeloEmailCobrancaAdimplente
        {
            get
            {
                return _modeloEmailCobrancaAdimplente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailCobrancaAdimplente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloEmailCobrancaAdimplente()' to null.");
                }
                _modeloEmailCobrancaAdimplente = value;
            }
        }

        /// <summary>
        /// First of 13 BoleanoDto properties. Each is a reference to a BoleanoDto object rather
        /// than a plain bool, so "not yet set" is the BoleanoDtoNull default and never a null
        /// reference.
        /// </summary>
        public BoleanoDto ImprimirRecibo40Colunas
        {
            get
            {
                return _imprimirRecibo40Colunas ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirRecibo40Colunas()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirRecibo40Colunas()' to null.");
                }
                _imprimirRecibo40Colunas = value;
            }
        }

        /// <summary>
        /// Independent of ImprimirRecibo40Colunas. The class does not combine or check these flags
        /// against each other.
        /// </summary>
        public BoleanoDto ImprimirUmReciboPorDocumentoQuitado
        {
            get
            {
                return _imprimirUmReciboPorDocumentoQuitado ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirUmReciboPorDocumentoQuitado()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirUmReciboPorDocumentoQuitado()' to null.");
                }
                _imprimirUmReciboPorDocumentoQuitado = value;
            }
        }

        /// <summary>
        /// Stored in _imprimirCarne40Colunas. The getter throws only if that field has been made
        /// null from outside these accessors.
        /// </summary>
        public BoleanoDto ImprimirCarne40Colunas
        {
            get
            {
                return _imprimirCarne40Colunas ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirCarne40Colunas()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirCarne40Colunas()' to null.");
                }
                _imprimirCarne40Colunas = value;
            }
        }

        /// <summary>
        /// A null here raises ArgumentNullException and keeps the previous BoleanoDto. There is no
        /// fallback to a default on a failed set.
        /// </summary>
        public BoleanoDto ImprimirSaldoDevedorRecibo
        {
            get
            {
                return _imprimirSaldoDevedorRecibo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirSaldoDevedorRecibo()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ImprimirSaldoDevedorRecibo()' to null.");
                }
                _imprimirSaldoDevedorRecibo = value;
            }
        }

        /// <summary>
        /// One flag covering both cobrança emails, unlike the two separate ModeloEmailCobranca
        /// selections above.
        /// </summary>
        public BoleanoDto AnexarBoletoEmailAdimplenteInadimplente
        {
            get
            {
                return _anexarBoletoEmailAdimplenteInadimplente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::AnexarBoletoEmailAdimplenteInadimplente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::AnexarBoletoEmailAdimplenteInadimplente()' to null.");
                }
                _anexarBoletoEmailAdimplenteInadimplente = value;
            }
        }

        /// <summary>
        /// First of four transfer selections. The origin plano and centro and the destination plano
        /// and centro are four separate fields, and nothing here requires origin and destination to
        /// differ or to match.
        /// </summary>
        public SelecaoDto PlanoContaOrigemTransferencia
        {
            get
            {
                return _planoContaOrigemTransferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaOrigemTransferencia()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaOrigemTransferencia()' to null.");
                }
                _planoContaOrigemTransferencia = value;
            }
        }

        /// <summary>
        /// Same contract as PlanoContaOrigemTransferencia, with its own field and its own
        /// SelecaoDtoNull default.
        /// </summary>
        public SelecaoDto CentroCustoOrigemTransferencia
        {
            get
            {
                return _centroCustoOrigemTransferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoOrigemTransferencia()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoOrigemTransferencia()' to null.");
                }
                _centroCustoOrigemTransferencia = value;
            }
        }

        /// <summary>
        /// Destination side of the transfer pair. Setting it leaves both origin properties
        /// untouched.
        /// </summary>
        public SelecaoDto PlanoContaDestinoTransferencia
        {
            get
            {
                return _planoContaDestinoTransferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaDestinoTransferencia()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::PlanoContaDestinoTransferencia()' to null.");
                }
                _planoContaDestinoTransferencia = value;
            }
        }

        /// <summary>
        /// Last of the four transfer selections. A null set is rejected before the assignment, so
        /// the earlier selection survives.
        /// </summary>
        public SelecaoDto CentroCustoDestinoTransferencia
        {
            get
            {
                return _centroCustoDestinoTransferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoDestinoTransferencia()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::CentroCustoDestinoTransferencia()' to null.");
                }
                _centroCustoDestinoTransferencia = value;
            }
        }

        /// <summary>
        /// BoleanoDto flag with the usual guard. The getter returns the stored object or throws,
        /// never null.
        /// </summary>
        public BoleanoDto EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
        {
            get
            {
                return _evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento()' to null.");
                }
                _evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = value;
            }
        }

        /// <summary>
        /// Second InteiroDto property. As with DiasCarenciaJuroMulta, only null is rejected and the
        /// value inside the InteiroDto is not inspected here.
        /// </summary>
        public InteiroDto OpcaoSituacaoPadrao
        {
            get
            {
                return _opcaoSituacaoPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::OpcaoSituacaoPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::OpcaoSituacaoPadrao()' to null.");
                }
                _opcaoSituacaoPadrao = value;
            }
        }

        /// <summary>
        /// Independent BoleanoDto flag. Its field starts as a BoleanoDtoNull, so reading it before
        /// any set succeeds.
        /// </summary>
        public BoleanoDto UtilizarDataQuitacaoAoEstornar
        {
            get
            {
                return _utilizarDataQuitacaoAoEstornar ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::UtilizarDataQuitacaoAoEstornar()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::UtilizarDataQuitacaoAoEstornar()' to null.");
                }
                _utilizarDataQuitacaoAoEstornar = value;
            }
        }

        /// <summary>
        /// A SelecaoDto like the modelo and plano properties, stored in _sequenciaContrato and
        /// guarded the same way.
        /// </summary>
        public SelecaoDto SequenciaContrato
        {
            get
            {
                return _sequenciaContrato ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::SequenciaContrato()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::SequenciaContrato()' to null.");
                }
                _sequenciaContrato = value;
            }
        }

        /// <summary>
        /// Separate from ObservacaoContratoPadrao further down. Setting this flag does not require
        /// or change that selection.
        /// </summary>
        public BoleanoDto AdicionarObservacaoContratoNfse
        {
            get
            {
                return _adicionarObservacaoContratoNfse ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::AdicionarObservacaoContratoNfse()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::AdicionarObservacaoContratoNfse()' to null.");
                }
                _adicionarObservacaoContratoNfse = value;
            }
        }

        /// <summary>
        /// First of four mensagem selections that mirror the ModeloEmail ones. Each of the eight
        /// has its own field, so the email and mensagem choices for the same document are kept
        /// apart.
        /// </summary>
        public SelecaoDto ModeloMensagemRecibo
        {
            get
            {
                return _modeloMensagemRecibo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemRecibo()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemRecibo()' to null.");
                }
                _modeloMensagemRecibo = value;
            }
        }

        /// <summary>
        /// Same guard as ModeloMensagemRecibo. A null set leaves the earlier SelecaoDto in place.
        /// </summary>
        public SelecaoDto ModeloMensagemBoleto
        {
            get
            {
                return _modeloMensagemBoleto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemBoleto()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemBoleto()' to null.");
                }
                _modeloMensagemBoleto = value;
            }
        }

        /// <summary>
        /// Stored separately from ModeloEmailCobrancaInadimplente. Setting one does not fill the
        /// other.
        /// </summary>
        public SelecaoDto ModeloMensagemCobrancaInadimplente
        {
            get
            {
                return _modeloMensagemCobrancaInadimplente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemCobrancaInadimplente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemCobrancaInadimplente()' to null.");
                }
                _modeloMensagemCobrancaInadimplente = value;
            }
        }

        /// <summary>
        /// Last of the mensagem selections. It reads the SelecaoDtoNull default until a non-null
        /// value is assigned.
        /// </summary>
        public SelecaoDto ModeloMensagemCobrancaAdimplente
        {
            get
            {
                return _modeloMensagemCobrancaAdimplente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemCobrancaAdimplente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ModeloMensagemCobrancaAdimplente()' to null.");
                }
                _modeloMensagemCobrancaAdimplente = value;
            }
        }

        /// <summary>
        /// SelecaoDto with the standard null guard. It is independent of the
        /// AdicionarObservacaoContratoNfse flag above.
        /// </summary>
        public SelecaoDto ObservacaoContratoPadrao
        {
            get
            {
                return _observacaoContratoPadrao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ObservacaoContratoPadrao()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::ObservacaoContratoPadrao()' to null.");
                }
                _observacaoContratoPadrao = value;
            }
        }

        /// <summary>
        /// BoleanoDto flag. The setter stores the given object only after the null check passes.
        /// </summary>
        public BoleanoDto QuitarParcelaAVistaAutomaticamente
        {
            get
            {
                return _quitarParcelaAVistaAutomaticamente ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::QuitarParcelaAVistaAutomaticamente()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::QuitarParcelaAVistaAutomaticamente()' to null.");
                }
                _quitarParcelaAVistaAutomaticamente = value;
            }
        }

        /// <summary>
        /// Reads and writes only _gerarMovimentacaoFinanceiraCreditoLoja. No other property in this
        /// class touches that field.
        /// </summary>
        public BoleanoDto GerarMovimentacaoFinanceiraCreditoLoja
        {
            get
            {
                return _gerarMovimentacaoFinanceiraCreditoLoja ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::GerarMovimentacaoFinanceiraCreditoLoja()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::GerarMovimentacaoFinanceiraCreditoLoja()' to null.");
                }
                _gerarMovimentacaoFinanceiraCreditoLoja = value;
            }
        }

        /// <summary>
        /// BoleanoDto flag. A failed null set throws ArgumentNullException with ParamName "value"
        /// and leaves the stored flag unchanged.
        /// </summary>
        public BoleanoDto EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado
        {
            get
            {
                return _efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado()' to null.");
                }
                _efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado = value;
            }
        }

        /// <summary>
        /// BoleanoDto flag, guarded the same way as the rest.
        /// </summary>
        public BoleanoDto SolicitarOndeFaturarContrato
        {
            get
            {
                return _solicitarOndeFaturarContrato ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::SolicitarOndeFaturarContrato()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::SolicitarOndeFaturarContrato()' to null.");
                }
                _solicitarOndeFaturarContrato = value;
            }
        }

        /// <summary>
        /// Last property in the class. Like every other one, it returns its field or throws, and
        /// refuses null on set.
        /// </summary>
        public BoleanoDto EnviarEmailAutomaticoFaturamentoAutomaticoContrato
        {
            get
            {
                return _enviarEmailAutomaticoFaturamentoAutomaticoContrato ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EnviarEmailAutomaticoFaturamentoAutomaticoContrato()' is null.");
            }

            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.FinanceiroDto::EnviarEmailAutomaticoFaturamentoAutomaticoContrato()' to null.");
                }
                _enviarEmailAutomaticoFaturamentoAutomaticoContrato = value;
            }
        }

        /// <summary>
        /// Backing fields, one per property, each initialized with a fresh ...Null instance of the
        /// matching type. These initializers are what make a new FinanceiroDto readable without any
        /// setter calls.
        /// </summary>
        private DecimalDto _percentualJuro = new DecimalDtoNull();
        private DecimalDto _percentualMulta = new DecimalDtoNull();
        private InteiroDto _diasCarenciaJuroMulta = new InteiroDtoNull();
        /// <summary>
        /// The ComboBoxDtoNull instance is created per FinanceiroDto, so two FinanceiroDto objects
        /// never share this default.
        /// </summary>
        private ComboBoxDto _tipoCalculoJuro = new ComboBoxDtoNull();
        /// <summary>
        /// Each SelecaoDto field gets its own new SelecaoDtoNull, so none of the 18 selection
        /// defaults share an instance, even within one FinanceiroDto.
        /// </summary>
        private SelecaoDto _modeloEmailRecibo = new SelecaoDtoNull();
        private SelecaoDto _modeloEmailBoleto = new SelecaoDtoNull();
        private SelecaoDto _planoContaEntradaPadrao = new SelecaoDtoNull();
        private SelecaoDto _centroCustoEntradaPadrao = new SelecaoDtoNull();
        private SelecaoDto _planoContaSaidaPadrao = new SelecaoDtoNull();
        private SelecaoDto _centroCustoSaidaPadrao = new SelecaoDtoNull();
        private SelecaoDto _modeloEmailCobrancaInadimplente = new SelecaoDtoNull();
        private SelecaoDto _modeloEmailCobrancaAdimplente = new SelecaoDtoNull();
        /// <summary>
        /// BoleanoDto fields likewise each get a separate BoleanoDtoNull instance.
        /// </summary>
        private BoleanoDto _imprimirRecibo40Colunas = new BoleanoDtoNull();
        private BoleanoDto _imprimirUmReciboPorDocumentoQuitado = new BoleanoDtoNull();
        private BoleanoDto _imprimirCarne40Colunas = new BoleanoDtoNull();
        private BoleanoDto _imprimirSaldoDevedorRecibo = new BoleanoDtoNull();
        private BoleanoDto _anexarBoletoEmailAdimplenteInadimplente = new BoleanoDtoNull();
        private SelecaoDto _planoContaOrigemTransferencia = new SelecaoDtoNull();
        private SelecaoDto _centroCustoOrigemTransferencia = new SelecaoDtoNull();
        private SelecaoDto _planoContaDestinoTransferencia = new SelecaoDtoNull();
        private SelecaoDto _centroCustoDestinoTransferencia = new SelecaoDtoNull();
        private BoleanoDto _evitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = new BoleanoDtoNull();
        /// <summary>
        /// The second InteiroDto field. Like _diasCarenciaJuroMulta, it starts as its own
        /// InteiroDtoNull.
        /// </summary>
        private InteiroDto _opcaoSituacaoPadrao = new InteiroDtoNull();
        private BoleanoDto _utilizarDataQuitacaoAoEstornar = new BoleanoDtoNull();
        private SelecaoDto _sequenciaContrato = new SelecaoDtoNull();
        private BoleanoDto _adicionarObservacaoContratoNfse = new BoleanoDtoNull();
        private SelecaoDto _modeloMensagemRecibo = new SelecaoDtoNull();
        private SelecaoDto _modeloMensagemBoleto = new SelecaoDtoNull();
        private SelecaoDto _modeloMensagemCobrancaInadimplente = new SelecaoDtoNull();
        private SelecaoDto _modeloMensagemCobrancaAdimplente = new SelecaoDtoNull();
        private SelecaoDto _observacaoContratoPadrao = new SelecaoDtoNull();
        private BoleanoDto _quitarParcelaAVistaAutomaticamente = new BoleanoDtoNull();
        private BoleanoDto _gerarMovimentacaoFinanceiraCreditoLoja = new BoleanoDtoNull();
        private BoleanoDto _efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado = new BoleanoDtoNull();
        private BoleanoDto _solicitarOndeFaturarContrato = new BoleanoDtoNull();
        /// <summary>
        /// Final field. It holds the BoleanoDtoNull default until
        /// EnviarEmailAutomaticoFaturamentoAutomaticoContrato is set to a non-null object.
        /// </summary>
        private BoleanoDto _enviarEmailAutomaticoFaturamentoAutomaticoContrato = new BoleanoDtoNull();
    }
}
