/*
 * Abstract base for PIS/COFINS taxation that holds the CST, an observation for the tax authority
 * and the item the tax is computed on. Subclasses read _item in their value calculations. Because
 * of this, SetarItem or AdicionarImpostoReformaTributaria has to run first, or their item-based
 * terms come out as zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public abstract class PISCOFINS : IPISCOFINS
    {
        public virtual MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.ICSTPISCOFINS CstPISCOFINS { get; protected set; }
        public virtual string ObservacaoInteresseFisco { get; protected set; }
        /// <summary>
        /// The item is shared with subclasses and can be replaced by either method below.
        /// </summary>
        protected IItem _item;

        /// <summary>
        /// Setar item na tributação PIS e COFINS
        /// </summary>
        /// <param name="item">Item</param>
        public virtual void SetarItem(IItem item)
        {
            this._item = item;
        }

        /// <summary>
        /// Adicionar valor impostos da reforma tributária
        /// </summary>
        /// <param name="tipoImpostoReformaTributaria">Tipo Imposto Reforma Tributária</param>
        /// <param name="item">Item</param>
        public virtual void AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria tipoImpostoReformaTributaria, IItem item)
        {
            this._item = item;
            // The item is stored before Valor is read, so subclasses compute against this item. If
            // the conversion to IValor yields null, zero is reported.
            item.AdicionarImpostoReformaTributaria(tipoImpostoReformaTributaria,(this.To<IValor>())?.Valor ?? 0);
        }

        /// <summary>
        /// This constructor skips validation and leaves CstPISCOFINS null.
        /// </summary>
        public PISCOFINS()
        {}
        
        protected PISCOFINS(MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.ICSTPISCOFINS cstPisCofins, string observacaoInteresseFisco)
        {
            // A null CST is rejected; the observation may be null.
            AssertionConcern.AssertArgumentNotNull(cstPisCofins, string.Format(Resources.Messages.exception_Invalido, "CstPISCOFINS", this.GetType().Name));
            CstPISCOFINS = cstPisCofins;
            ObservacaoInteresseFisco = observacaoInteresseFisco;
        }
    }
}
