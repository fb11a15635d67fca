/*
 * Extends PagamentoRecebimentoDto with an emission date and three code strings
 * (LinhaDigitavelBoleto, CodigoBarrasBoleto, PixCopiaECola). Each code string is empty by default
 * and refuses null on set. The members are virtual so PagamentoDtoNull can pin them to fixed
 * values, and TemDadosBoleto derives its answer from the three codes.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

    /// <summary>
    /// Lets DataContractSerializer accept a PagamentoDtoNull instance wherever a PagamentoDto is
    /// declared. Without it, serializing that subclass through a PagamentoDto-typed member fails as
    /// an unknown type.
    /// </summary>
    [KnownType(typeof(PagamentoDtoNull))]
    public class PagamentoDto : PagamentoRecebimentoDto
    {
        /// <summary>
        /// Virtual so PagamentoDtoNull can pin it to DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
        private string linhaDigitavelBoleto = string.Empty;
        public virtual string LinhaDigitavelBoleto
        {
            get => linhaDigitavelBoleto ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::LinhaDigitavelBoleto()' is null.");
            set => linhaDigitavelBoleto = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::LinhaDigitavelBoleto()' to null.");
        }
        private string codigoBarrasBoleto = string.Empty;
        public virtual string CodigoBarrasBoleto
        {
            get => codigoBarrasBoleto ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::CodigoBarrasBoleto()' is null.");
            set => codigoBarrasBoleto = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::CodigoBarrasBoleto()' to null.");
        }
        private string pixCopiaECola = string.Empty;
        public virtual string PixCopiaECola
        {
            get => pixCopiaECola ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::PixCopiaECola()' is null.");
            set => pixCopiaECola = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoDto::PixCopiaECola()' to null.");
        }
        /// <summary>
        /// True when at least one of the three codes is non-empty, so a payment with only
        /// PixCopiaECola set still counts. For example, "" and "" with PixCopiaECola "abc" gives
        /// true. The property reads the virtual members, so on PagamentoDtoNull it yields false.
        /// </summary>
        public override bool TemDadosBoleto =>
            !string.IsNullOrEmpty(LinhaDigitavelBoleto) || !string.IsNullOrEmpty(CodigoBarrasBoleto) || !string.IsNullOrEmpty(PixCopiaECola);
    }
