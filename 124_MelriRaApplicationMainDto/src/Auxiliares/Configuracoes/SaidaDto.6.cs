/*
 * Keeps a group of wrapper-typed values on the partial SaidaDto class, each in its own field and
 * reachable only through a property that rejects null in both directions. Reading a property
 * returns its field when that field holds an object and otherwise throws
 * InvalidOperationException, so a member is usable only after a non-null value has been stored in
 * it. Writing a property checks the incoming value first and throws ArgumentNullException before
 * touching the field, so a rejected write leaves the earlier value in place. No property reads or
 * writes another's field, so members can be assigned in any order.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// Returns and stores a SelecaoDto held in gzx. The getter creates no fallback object, so
        /// reading while gzx is null throws InvalidOperationException instead of returning null.
        /// </summary>
        public SelecaoDto SequenciaTotemAutoatendimento
        {
            // The throw expression to the right of ?? runs only when gzx is null. When gzx holds
            // an object, that same object comes back on every read until the next successful set.
            get => gzx ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaTotemAutoatendimento()' is null.");
            set
            {
                // The null check runs before the assignment. A call such as
                // SequenciaTotemAutoatendimento = null therefore throws and gzx keeps whatever it
                // held. If gzx held nothing, later reads still throw.
                if (value == null)
                {
                    // The first argument is the paramName. The exception's ParamName is therefore
                    // "value" rather than the property name, and the property name appears only
                    // inside the message text.
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaTotemAutoatendimento()' to null.");
                }
                gzx = value;
            }
        }

        /// <summary>
        /// InteiroDto wrapper backed by gzy. Null is refused on write and reported as an error on
        /// read, so callers cannot use null here to mean the setting is absent.
        /// </summary>
        public InteiroDto NumeroViasComprovanteCarteiraDigital
        {
            // A reader that must tolerate an unset gzy has to catch InvalidOperationException. The
            // property itself offers no way to test for null without triggering the throw.
            get => gzy ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasComprovanteCarteiraDigital()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasComprovanteCarteiraDigital()' to null.");
                }
                // Stores value in gzy as received. Nothing compares it with the current gzy or
                // with other properties, so reassigning the same instance simply succeeds.
                gzy = value;
            }
        }

        /// <summary>
        /// BoleanoDto kept in gzz. Read and write throw different exception types:
        /// InvalidOperationException signals a missing stored value and ArgumentNullException
        /// signals a bad argument, so handlers can tell the two cases apart.
        /// </summary>
        public BoleanoDto CarregarQuantidadeRegistrosBuscaMovimentacao
        {
            // Example trace: while gzz is null, reading this property throws. After
            // CarregarQuantidadeRegistrosBuscaMovimentacao = someBoleano, the same read returns
            // someBoleano.
            get => gzz ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CarregarQuantidadeRegistrosBuscaMovimentacao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CarregarQuantidadeRegistrosBuscaMovimentacao()' to null.");
                }
                gzz = value;
            }
        }

        /// <summary>
        /// InteiroDto stored in haa, independent of gzz. Setting the BoleanoDto above does not fill
        /// this property, and each must be assigned separately before both can be read.
        /// </summary>
        public InteiroDto QuantidadeRegistrosCarregarBuscaMovimentacoes
        {
            get => haa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::QuantidadeRegistrosCarregarBuscaMovimentacoes()' is null.");
            set
            {
                if (value == null)
                {
                    // An object initializer that assigns null here throws while the initializer
                    // runs. It does not produce an object with a null member.
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::QuantidadeRegistrosCarregarBuscaMovimentacoes()' to null.");
                }
                haa = value;
            }
        }

        /// <summary>
        /// SelecaoDto held in hab. The getter never substitutes a fresh instance, so any default
        /// for this member must be assigned explicitly before the first read.
        /// </summary>
        public SelecaoDto ObjetoPadrao
        {
            // Because the exception comes from the getter, code that walks every property of the
            // object and reads it stops at the first member whose field is still null, such as
            // hab.
            get => hab ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObjetoPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObjetoPadrao()' to null.");
                }
                hab = value;
            }
        }

        /// <summary>
        /// InteiroDto held in hac. The wrapper's contents are not inspected, so any non-null
        /// InteiroDto is accepted whatever it contains.
        /// </summary>
        public InteiroDto NumeroViasComprovantePbm
        {
            get => hac ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasComprovantePbm()' is null.");
            set
            {
                if (value == null)
                {
                    // The message embeds the full return type and property signature. It is the
                    // only part of this exception that says which of the many same-shaped setters
                    // rejected the value.
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasComprovantePbm()' to null.");
                }
                hac = value;
            }
        }

        /// <summary>
        /// Worked case: set ObservacaoContratoLocacaoPadrao to instance A, then try to set it to
        /// null. The second call throws ArgumentNullException, and a later read still returns A
        /// from had.
        /// </summary>
        public SelecaoDto ObservacaoContratoLocacaoPadrao
        {
            get => had ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoContratoLocacaoPadrao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoContratoLocacaoPadrao()' to null.");
                }
                had = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hae. The property type is the wrapper, not bool, so the guard concerns
        /// whether a wrapper object is present, not any value inside it.
        /// </summary>
        public BoleanoDto MostrarOpcaoImportarTodasPendentes
        {
            // When hae is set, reading has no side effects: nothing is cached, counted or reset,
            // so repeated reads are interchangeable.
            get => hae ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MostrarOpcaoImportarTodasPendentes()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MostrarOpcaoImportarTodasPendentes()' to null.");
                }
                hae = value;
            }
        }

        /// <summary>
        /// BoleanoDto in haf. This member and the next use separate fields, so their values can
        /// differ and each is guarded on its own.
        /// </summary>
        public BoleanoDto ImprimirCodigoItemImpressoAmbienteDeProducao
        {
            get => haf ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCodigoItemImpressoAmbienteDeProducao()' is null.");
            set
            {
                if (value == null)
                {
                    // The throw leaves the setter before haf is touched. That is what keeps this
                    // property from ever storing null.
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCodigoItemImpressoAmbienteDeProducao()' to null.");
                }
                haf = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hag, with the same shape as the member above but its own field. Assigning
        /// one does not make the other readable.
        /// </summary>
        public BoleanoDto ImprimirDescricaoAmbienteImpressoAmbienteDeProducao
        {
            get => hag ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirDescricaoAmbienteImpressoAmbienteDeProducao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirDescricaoAmbienteImpressoAmbienteDeProducao()' to null.");
                }
                hag = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hah. There is no validation beyond the null check, so any non-null
        /// BoleanoDto is stored regardless of the other settings on this object.
        /// </summary>
        public BoleanoDto PermitirPreVendaComClienteConsumidor
        {
            get => hah ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::PermitirPreVendaComClienteConsumidor()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::PermitirPreVendaComClienteConsumidor()' to null.");
                }
                // The assignment is the last step and cannot fail, so once the null check passes
                // the write always completes.
                hah = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hai. Like every member shown here, it can be read only after a non-null
        /// assignment.
        /// </summary>
        public BoleanoDto ImprimirSaldoDevedorAposVenda
        {
            get => hai ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirSaldoDevedorAposVenda()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirSaldoDevedorAposVenda()' to null.");
                }
                hai = value;
            }
        }

        /// <summary>
        /// BoleanoDto in haj. Setting it twice with different instances keeps only the later one,
        /// and the earlier instance is no longer reachable through this property.
        /// </summary>
        public BoleanoDto ImprimirCashbackDisponivelAposVenda
        {
            get => haj ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCashbackDisponivelAposVenda()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCashbackDisponivelAposVenda()' to null.");
                }
                haj = value;
            }
        }

        /// <summary>
        /// The only TextoDto member, held in hak. Only the wrapper is checked for null; this setter
        /// does not examine its contents.
        /// </summary>
        public TextoDto MensagemViaEstabelecimento
        {
            get => hak ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemViaEstabelecimento()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemViaEstabelecimento()' to null.");
                }
                hak = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hal. The next member is a DecimalDto in ham, and the two are stored
        /// independently, so no code here links their values.
        /// </summary>
        public BoleanoDto LimitarUtilizacaoValorCashback
        {
            get => hal ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::LimitarUtilizacaoValorCashback()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::LimitarUtilizacaoValorCashback()' to null.");
                }
                hal = value;
            }
        }

        /// <summary>
        /// The only DecimalDto member, held in ham. No range is enforced on write; the only rule is
        /// that the wrapper itself is non-null.
        /// </summary>
        public DecimalDto PercentualLimiteValorUtilizacaoCashBack
        {
            // When ham is null the read throws InvalidOperationException, so callers cannot treat
            // an unset value as zero by default.
            get => ham ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::PercentualLimiteValorUtilizacaoCashBack()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.DecimalDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::PercentualLimiteValorUtilizacaoCashBack()' to null.");
                }
                ham = value;
            }
        }

        /// <summary>
        /// BoleanoDto in han. Reads fail while han is null, and a null write is rejected without
        /// changing han.
        /// </summary>
        public BoleanoDto ImprimirImagemProdutoOrcamento
        {
            get => han ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirImagemProdutoOrcamento()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirImagemProdutoOrcamento()' to null.");
                }
                han = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hao. The getter is an expression body, so its whole behavior is the single
        /// null-coalescing test on hao.
        /// </summary>
        public BoleanoDto SolicitarImpressaoImagensItensMovimentacao
        {
            get => hao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarImpressaoImagensItensMovimentacao()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarImpressaoImagensItensMovimentacao()' to null.");
                }
                hao = value;
            }
        }

        /// <summary>
        /// BoleanoDto in hap. The setter throws rather than ignoring null, so a caller holding an
        /// optional value must check it before assigning.
        /// </summary>
        public BoleanoDto SolicitarImpressaoImagensAnexasDavOs
        {
            get => hap ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarImpressaoImagensAnexasDavOs()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarImpressaoImagensAnexasDavOs()' to null.");
                }
                hap = value;
            }
        }

        /// <summary>
        /// BoleanoDto in haq. Unlike an auto-property, null is never observable through this
        /// getter; an empty field surfaces only as an exception.
        /// </summary>
        public BoleanoDto ImprimirDadosDeTributacaoNoItem
        {
            get => haq ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirDadosDeTributacaoNoItem()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirDadosDeTributacaoNoItem()' to null.");
                }
                haq = value;
            }
        }

        /// <summary>
        /// BoleanoDto in har. Assign it before reading, since a null har makes the getter throw on
        /// the first access.
        /// </summary>
        public BoleanoDto SuprimirTotalNotaDanfeSimplificadoEtiqueta
        {
            get => har ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SuprimirTotalNotaDanfeSimplificadoEtiqueta()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SuprimirTotalNotaDanfeSimplificadoEtiqueta()' to null.");
                }
                har = value;
            }
        }

        /// <summary>
        /// BoleanoDto in has. Reads and writes of this property touch only that field.
        /// </summary>
        public BoleanoDto SuprimirTotaisReformaTributariaDanfeNfe
        {
            get => has ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SuprimirTotaisReformaTributariaDanfeNfe()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SuprimirTotaisReformaTributariaDanfeNfe()' to null.");
                }
                has = value;
            }
        }

        /// <summary>
        /// First of a run of SelecaoDto members backed by hat through hbd. Each has its own field,
        /// so filling one does not satisfy reads of the others.
        /// </summary>
        public SelecaoDto ModeloMensagemNotaFiscalServicoEletronica
        {
            get => hat ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalServicoEletronica()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalServicoEletronica()' to null.");
                }
                hat = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hau, separate from hat above. Both must be assigned before both can be
        /// read.
        /// </summary>
        public SelecaoDto ModeloMensagemNotaFiscalServicoEletronicaCancelada
        {
            get => hau ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalServicoEletronicaCancelada()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalServicoEletronicaCancelada()' to null.");
                }
                hau = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hav. Passing null throws ArgumentNullException with ParamName "value" and
        /// leaves hav as it was.
        /// </summary>
        public SelecaoDto ModeloMensagemDavOs
        {
            get => hav ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemDavOs()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemDavOs()' to null.");
                }
                hav = value;
            }
        }

        /// <summary>
        /// SelecaoDto in haw, distinct from hav even though the two property names share a prefix.
        /// Assigning one leaves the other untouched.
        /// </summary>
        public SelecaoDto ModeloMensagemDav
        {
            get => haw ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemDav()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemDav()' to null.");
                }
                haw = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hax. The getter returns what was last stored, with no transformation.
        /// </summary>
        public SelecaoDto ModeloMensagemComprovanteEntrega
        {
            get => hax ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemComprovanteEntrega()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemComprovanteEntrega()' to null.");
                }
                hax = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hay. A read while hay is null throws with a message naming this property's
        /// full signature.
        /// </summary>
        public SelecaoDto ModeloMensagemPreVenda
        {
            get => hay ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemPreVenda()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemPreVenda()' to null.");
                }
                hay = value;
            }
        }

        /// <summary>
        /// SelecaoDto in haz. Example: assign B, then assign C; the read returns C, and B is no
        /// longer held by haz.
        /// </summary>
        public SelecaoDto ModeloMensagemNotaFiscalEletronica
        {
            get => haz ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalEletronica()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalEletronica()' to null.");
                }
                haz = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hba, guarded on both read and write like its neighbors.
        /// </summary>
        public SelecaoDto ModeloMensagemCupomFiscalEletronico
        {
            get => hba ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemCupomFiscalEletronico()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemCupomFiscalEletronico()' to null.");
                }
                hba = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hbb. Its name pairs it with the member in haz, but it is stored
        /// separately, so one being set says nothing about the other.
        /// </summary>
        public SelecaoDto ModeloMensagemNotaFiscalEletronicaCancelada
        {
            get => hbb ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalEletronicaCancelada()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemNotaFiscalEletronicaCancelada()' to null.");
                }
                hbb = value;
            }
        }

        /// <summary>
        /// SelecaoDto in hbc, stored apart from hba. Each needs its own non-null assignment.
        /// </summary>
        public SelecaoDto ModeloMensagemCupomFiscalEletronicoCancelado
        {
            get => hbc ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemCupomFiscalEletronicoCancelado()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemCupomFiscalEletronicoCancelado()' to null.");
                }
                hbc = value;
            }
        }

        /// <summary>
        /// Last member here, a SelecaoDto in hbd. Like the rest, it has no fallback value and
        /// rejects null on both the read and write paths.
        /// </summary>
        public SelecaoDto ModeloMensagemConhecimentoTransporteEletronico
        {
            get => hbd ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemConhecimentoTransporteEletronico()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloMensagemConhecimentoTransporteEletronico()' to null.");
                }
                hbd = value;
            }
        }
    }
}
