/*
 * Fluent setters on a partial factory that turn loosely typed Tipo inputs into specific
 * configuration value objects and keep them in instance fields. Each setter checks the argument's
 * runtime subtype (Selecao, ComboBox or Boleano) and, on a match, builds a new value object from
 * that subtype's data and assigns it to one field. On any other subtype, or on null, the setter
 * returns without touching the field. Every setter returns this, so calls can be chained in any
 * order, and a later successful call for the same setting replaces the earlier value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
	public partial class GrupoConfiguracaoFactory
	{
		/// <summary>
		/// NoInlining keeps each setter as a separate call for the JIT, and virtual lets subclasses
		/// override a setter. Every setter below shares this pair of modifiers and the same
		/// guard-then-assign shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemCupomFiscalEletronico(Tipo modeloMensagemCupomFiscalEletronico)
		{
			{
				// This local is assigned only on the matching branch. That compiles because the
				// else branch returns, so the local is definitely assigned wherever it is read.
				Selecao list;
				{
					// An 'is' test is false for null as well as for any other Tipo subtype. A null
					// argument therefore takes the early return and raises no exception.
					if ((modeloMensagemCupomFiscalEletronico is Selecao ))
					{
						list = modeloMensagemCupomFiscalEletronico as Selecao;
					}
					else
					{
						// The early return makes a mismatched call a silent no-op. For example,
						// passing a ComboBox here leaves any message model set by an earlier
						// Selecao call in place.
						return this;
					}
					if (list == null)
						return this;
				}
				// Both Key and Value of the selection go into the constructor, so the stored model
				// carries the chosen entry's identifier and its text. A new instance is created on
				// each successful call.
				mensagemCupomFiscalEletronico = new ModeloMensagemCupomFiscalEletronico(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemCupomFiscalEletronicoCancelado(Tipo modeloMensagemCupomFiscalEletronicoCancelado)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemCupomFiscalEletronicoCancelado is Selecao ))
					{
						list = modeloMensagemCupomFiscalEletronicoCancelado as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Follows the same pattern as the setter above. A Selecao argument replaces the
				// cancelled-receipt message model, and any other input leaves it unchanged.
				mensagemCupomFiscalEletronicoCancelado = new ModeloMensagemCupomFiscalEletronicoCancelado(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemNotaFiscalEletronicaCancelada(Tipo modeloMensagemNotaFiscalEletronicaCancelada)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemNotaFiscalEletronicaCancelada is Selecao ))
					{
						list = modeloMensagemNotaFiscalEletronicaCancelada as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Only this setter writes the cancelled-invoice message field. Calling it twice
				// with valid selections keeps the second one.
				mensagemNotaFiscalEletronicaCancelada = new ModeloMensagemNotaFiscalEletronicaCancelada(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemConhecimentoTransporteEletronico(Tipo modeloMensagemConhecimentoTransporteEletronico)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemConhecimentoTransporteEletronico is Selecao ))
					{
						list = modeloMensagemConhecimentoTransporteEletronico as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Key and Value are passed in that order, matching the other Selecao-based setters
				// in this class.
				mensagemConhecimentoTransporteEletronico = new ModeloMensagemConhecimentoTransporteEletronico(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemManifestoEletronicoDocumentoFiscal(Tipo modeloMensagemManifestoEletronicoDocumentoFiscal)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemManifestoEletronicoDocumentoFiscal is Selecao ))
					{
						list = modeloMensagemManifestoEletronicoDocumentoFiscal as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Rebuilds the value object from the selection rather than storing the Selecao, so
				// later changes to the Tipo instance do not reach this field.
				mensagemManifestoEletronicoDocumentoFiscal = new ModeloMensagemManifestoEletronicoDocumentoFiscal(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemNotaFiscalServicoEletronica(Tipo modeloMensagemNotaFiscalServicoEletronica)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemNotaFiscalServicoEletronica is Selecao ))
					{
						list = modeloMensagemNotaFiscalServicoEletronica as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Like the other message setters, this one has no fallback value, so a rejected
				// argument never clears an existing setting.
				mensagemNotaFiscalServicoEletronica = new ModeloMensagemNotaFiscalServicoEletronica(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemNotaFiscalServicoEletronicaCancelada(Tipo modeloMensagemNotaFiscalServicoEletronicaCancelada)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemNotaFiscalServicoEletronicaCancelada is Selecao ))
					{
						list = modeloMensagemNotaFiscalServicoEletronicaCancelada as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Only a Selecao argument changes this field. Every other input returns the
				// factory unchanged.
				mensagemNotaFiscalServicoEletronicaCancelada = new ModeloMensagemNotaFiscalServicoEletronicaCancelada(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemComprovanteEntrega(Tipo modeloMensagemComprovanteEntrega)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemComprovanteEntrega is Selecao ))
					{
						list = modeloMensagemComprovanteEntrega as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Assignment happens only after both guards pass, so the field is never set to a
				// partially built object.
				mensagemComprovanteEntrega = new ModeloMensagemComprovanteEntrega(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemRecibo(Tipo modeloMensagemRecibo)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemRecibo is Selecao ))
					{
						list = modeloMensagemRecibo as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// The receipt message model is built from the selection's Key and Value in the
				// same way as the fiscal document models above.
				mensagemRecibo = new ModeloMensagemRecibo(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemBoleto(Tipo modeloMensagemBoleto)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemBoleto is Selecao ))
					{
						list = modeloMensagemBoleto as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// The same Key and Value construction applies to the bank-slip message model.
				mensagemBoleto = new ModeloMensagemBoleto(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemCobrancaInadimplente(Tipo modeloMensagemCobrancaInadimplente)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemCobrancaInadimplente is Selecao ))
					{
						list = modeloMensagemCobrancaInadimplente as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// The defaulting-customer and paying-customer collection messages use separate
				// fields. Setting one does not affect the other.
				mensagemCobrancaInadimplente = new ModeloMensagemCobrancaInadimplente(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarModeloMensagemCobrancaAdimplente(Tipo modeloMensagemCobrancaAdimplente)
		{
			{
				Selecao list;
				{
					if ((modeloMensagemCobrancaAdimplente is Selecao ))
					{
						list = modeloMensagemCobrancaAdimplente as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				mensagemCobrancaAdimplente = new ModeloMensagemCobrancaAdimplente(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarObservacaoContratoPadrao(Tipo observacaoContratoPadrao)
		{
			{
				Selecao list;
				{
					if ((observacaoContratoPadrao is Selecao ))
					{
						list = observacaoContratoPadrao as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// The field name differs from the method and parameter names. This is the field
				// the setter writes, so look for observacaoContratoPorPadrao when tracing where it
				// is used.
				observacaoContratoPorPadrao = new ObservacaoContratoPadrao(list.Key, list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarFormulaDifal(Tipo formulaDifal)
		{
			{
				// This setter accepts a ComboBox instead of a Selecao. A Selecao passed here is
				// rejected by the type check.
				ComboBox list;
				{
					if ((formulaDifal is ComboBox ))
					{
						list = formulaDifal as ComboBox;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Only the combo's Value reaches the constructor, so any key the ComboBox may hold
				// is not kept in the formula object.
				formulaCalculoDifal = new FormulaDifal(list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarFormulaCreditoPresumido(Tipo formulaCreditoPresumido)
		{
			{
				ComboBox list;
				{
					if ((formulaCreditoPresumido is ComboBox ))
					{
						list = formulaCreditoPresumido as ComboBox;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Works like the DIFAL formula setter: a ComboBox is required and only its Value
				// is stored, wrapped in a new formula object.
				formulaCalculoCreditoPresumido = new FormulaCreditoPresumido(list.Value);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarUtilizarRelacaoPisCofins(Tipo utilizarRelacaoPisCofins)
		{
			{
				// The PIS/COFINS flag is accepted only as a Boleano. A Selecao or ComboBox
				// argument is ignored.
				Boleano list;
				{
					if ((utilizarRelacaoPisCofins is Boleano ))
					{
						list = utilizarRelacaoPisCofins as Boleano;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// Boleano exposes its data as Valor, not Value, and that is what gets wrapped in
				// the new flag object.
				relacaoPisCofinsUtilizada = new UtilizarRelacaoPisCofins(list.Valor);
				{
					return this;
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GrupoConfiguracaoFactory SetarSequenciaPedirMenu(Tipo sequenciaPedirMenu)
		{
			{
				Selecao list;
				{
					if ((sequenciaPedirMenu is Selecao ))
					{
						list = sequenciaPedirMenu as Selecao;
					}
					else
					{
						return this;
					}
					if (list == null)
						return this;
				}
				// The setter's name differs from the field it writes, which is
				// tipoSequenciaPedirMenu. Only a Selecao replaces the menu prompt sequence.
				tipoSequenciaPedirMenu = new SequenciaPedirMenu(list.Key, list.Value);
				{
					return this;
				}
			}
		}
	}
}
