/*
 * Holds a lot's data: its number, manufacture and expiry dates, stock, blocked flag and
 * block/unblock history. Reference fields start as empty strings, null-object instances or empty
 * sequences, and their setters throw ArgumentNullException on null, so these getters never return
 * null. Two text forms combine the number, the stock quantity and the dates. KnownType lets a
 * data-contract serializer accept LoteDtoNull where LoteDto is declared.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos {
    
    [KnownType(typeof(LoteDtoNull))]
    public class LoteDto : BaseDto {

        private string numero = string.Empty;
        
        public virtual string Numero {
            get {
                return this.numero;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.numero = value;
            }
        }

        /// <summary>
        /// DateTime.MinValue marks an unset date and is formatted like any other, so Informacao
        /// prints it as day 1 of year 1.
        /// </summary>
        public virtual DateTime DataFabricacao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataValidade { get; set; } = DateTime.MinValue;

        private EstoqueDto estoque = new EstoqueDtoNull();
        
        public virtual EstoqueDto Estoque {
            get {
                return this.estoque;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.estoque = value;
            }
        }

        /// <summary>
        /// Estoque.Quantidade is read without a null check because the setter never lets Estoque
        /// become null; the expiry date goes through the FormatarData helper with the Normal
        /// format.
        /// </summary>
        public override string ToText {
            get {
                return string.Format("Lote nº: {0} Val.: {1} Qtde: {2}",
                        this.Numero,
                        this.DataValidade.FormatarData(MelriRa.Infrastructure.Crosscutting.Enum.FormatoData.Normal),
                        this.Estoque.Quantidade);
            }
        }

        /// <summary>
        /// Unlike ToText, this includes the manufacture date and uses the fixed dd/MM/yyyy pattern,
        /// where '/' becomes the current culture's date separator.
        /// </summary>
        public virtual string Informacao {
            get {
                return string.Format("Lote nº: {0}  Qtde: {1}  Fab.: {2:dd/MM/yyyy}  Val.: {3:dd/MM/yyyy}",
                        this.Numero,
                        this.Estoque.Quantidade,
                        this.DataFabricacao,
                        this.DataValidade);
            }
        }

        public virtual bool Bloqueado { get; set; }

        /// <summary>
        /// Starts as an empty sequence typed as HistoricoLoteDtoNull; IEnumerable covariance lets
        /// it be held as a sequence of HistoricoLoteDto.
        /// </summary>
        private IEnumerable<HistoricoLoteDto> motivosBloqueioDesbloqueio = Enumerable.Empty<HistoricoLoteDtoNull>();

        public virtual IEnumerable<HistoricoLoteDto> MotivosBloqueioDesbloqueio {
            get {
                return this.motivosBloqueioDesbloqueio;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.motivosBloqueioDesbloqueio = value;
            }
        }

    }
}
